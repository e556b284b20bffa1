/*
 * Lights a room the first time it becomes the current room. It listens to the static room-changed
 * event, fades in the room's five tilemaps through one shared material, and asks each door under
 * it to fade in. It then marks the room as lit so the fade runs only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

[DisallowMultipleComponent]
[RequireComponent(typeof(SalaInstanciada))]
public class ControlIluminacionSala : MonoBehaviour
{
    private SalaInstanciada salaInstanciada;

    private void Awake()
    {
        salaInstanciada = GetComponent<SalaInstanciada>();
    }

    /// <summary>
    /// Subscribing here and removing the handler in OnDisable keeps the static event from calling a
    /// disabled or destroyed component.
    /// </summary>
    private void OnEnable()
    {
        // Suscribirse al evento
        StaticEventHandler.EnSalaCambiada += StaticEventHandler_EnSalaCambiada;
    }


    private void OnDisable()
    {
        // Desuscribirse del evento
        StaticEventHandler.EnSalaCambiada -= StaticEventHandler_EnSalaCambiada;
    }


    private void StaticEventHandler_EnSalaCambiada(SalaCambiadaEventArgs salaCambiadaEventArgs)
    {
        // Si esta sala fue visitada, y no tiene iluminación establecida, iluminar sala.
        if (salaCambiadaEventArgs.sala == salaInstanciada.sala && !salaInstanciada.sala.estaIluminada)
        {
            MostrarIluminacionSala();
            MostrarPuertas();
            // The flag is set as the coroutine starts, not when it ends, so a second event for the
            // same room can't start another fade.
            salaInstanciada.sala.estaIluminada = true;
        }
    }

    private void MostrarIluminacionSala()
    {
        StartCoroutine(MostrarIluminacionSalaRoutine(salaInstanciada));
    }

    private IEnumerator MostrarIluminacionSalaRoutine(SalaInstanciada salaInstanciada)
    {
        // One material shared by all five tilemap renderers keeps their alpha in step.
        Material material = new Material(GameResources.Instance.variableLitShader);

        salaInstanciada.groundTilemap.GetComponent<TilemapRenderer>().material = material;
        salaInstanciada.decoration1Tilemap.GetComponent<TilemapRenderer>().material = material;
        salaInstanciada.decoration2Tilemap.GetComponent<TilemapRenderer>().material = material;
        salaInstanciada.frontTilemap.GetComponent<TilemapRenderer>().material = material;
        salaInstanciada.minimapTilemap.GetComponent<TilemapRenderer>().material = material;

        for (float i = 0.05f; i <= 1f; i += Time.deltaTime / 0.5f)
        {
            material.SetFloat("Alpha_Slider", i);
            yield return null;
        }

        // After the fade, each renderer goes back to the shared lit material from GameResources.
        salaInstanciada.groundTilemap.GetComponent<TilemapRenderer>().material = GameResources.Instance.litMaterial;
        salaInstanciada.decoration1Tilemap.GetComponent<TilemapRenderer>().material = GameResources.Instance.litMaterial;
        salaInstanciada.decoration2Tilemap.GetComponent<TilemapRenderer>().material = GameResources.Instance.litMaterial;
        salaInstanciada.frontTilemap.GetComponent<TilemapRenderer>().material = GameResources.Instance.litMaterial;
        salaInstanciada.minimapTilemap.GetComponent<TilemapRenderer>().material = GameResources.Instance.litMaterial;
    }

    private void MostrarPuertas()
    {
        Puerta[] puertas = GetComponentsInChildren<Puerta>();
        foreach (Puerta puerta in puertas)
        {
            // Each door's MostrarPuerta has its own once-only flag, so a door already lit by its
            // trigger is not faded again.
            puerta.GetComponentInChildren<ControlIluminacionPuerta>().MostrarPuerta(puerta);
        }
    }

}
