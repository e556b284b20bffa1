/*
 * Fades in the sprites on this door object and its parents once. It runs when something enters its
 * trigger or when a room asks it to, using a temporary fading material and then the shared lit
 * material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class ControlIluminacionPuerta : MonoBehaviour
{
    private bool seVe = false;
    private Puerta puerta;

    private void Awake()
    {
        puerta = GetComponent<Puerta>();
    }

    public void MostrarPuerta(Puerta puerta)
    {
        // Crear nuevo Material
        Material material = new Material(GameResources.Instance.variableLitShader);

        // Establecer material visible
        if (!seVe)
        {
            SpriteRenderer[] visualizadores = GetComponentsInParent<SpriteRenderer>();
            foreach (SpriteRenderer visualizador in visualizadores)
            {
                StartCoroutine(RutinaMostrarPuerta(visualizador, material));
            }
            // Set as soon as the fades start, so later triggers or room calls don't restart them.
            seVe = true;
        }
    }

    private IEnumerator RutinaMostrarPuerta(SpriteRenderer spriteRenderer, Material material)
    {
        spriteRenderer.material = material;

        // Starting at 0.05 and adding deltaTime/0.5 each frame, the alpha reaches 1 in about half
        // a second.
        for (float i = 0.05f; i <= 1f; i += Time.deltaTime / 0.5f)
        {
            material.SetFloat("Alpha_Slider", i);
            yield return null;
        }

        spriteRenderer.material = GameResources.Instance.litMaterial;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MostrarPuerta(puerta);
    }
}
