using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class UIVida : MonoBehaviour
{ 
    private List<GameObject> listaCorazonesVida = new List<GameObject>();

    private void OnEnable()
    {
        // The character is looked up through GameManager on each enable and disable, so it must
        // exist at both moments.
        GameManager.Instance.GetPersonaje().eventoVida.EnVidaCambia += EventoVida_EnVidaCambiada;
    }

    private void OnDisable()
    {
        GameManager.Instance.GetPersonaje().eventoVida.EnVidaCambia -= EventoVida_EnVidaCambiada;
    }

    /// <summary>
    /// The bar is fully rebuilt on every health change, so the list must be cleared along with the
    /// objects.
    /// </summary>
    private void LimpiarBarraVida()
    {
        foreach (GameObject corazon in listaCorazonesVida)
        {
            Destroy(corazon);
        }

        listaCorazonesVida.Clear();
    }

    /// <summary>
    /// Gestiona el evento de vida
    /// </summary>
    private void EventoVida_EnVidaCambiada(EventoVida eventoVida, EventoVidaArgs eventoVidaArgs)
    { 
        SetBarraVida(eventoVidaArgs); 
    }

    /// <summary>
    /// Establece el valor de la barra de vida
    /// </summary>
    private void SetBarraVida(EventoVidaArgs eventoVidaArgs)
    {
        // limpiar los corazones que tiene el personaje.
        LimpiarBarraVida();

        // Compute how many numbers of hearts out of 5 to display 
        // Número de corazones de un personaje 
        int numeroCorazones = Mathf.CeilToInt(eventoVidaArgs.porcentajeVida * 5);


        // Cada corazón representa un 20% de la vida del personaje
        for(int i = 0; i < numeroCorazones; i++)
        {
            GameObject corazon = Instantiate(GameResources.Instance.prefabCorazon, transform);
            // Hearts are laid out left to right, 16 units apart.
            corazon.GetComponent<RectTransform>().anchoredPosition = new Vector2(16f * i, 0f);
            listaCorazonesVida.Add(corazon);

        }



    }
}
