using System.Collections;
using UnityEngine;

/// <summary>
/// Health of the player or an enemy. Every change is raised through EventoVida; after a hit the
/// owner is immune for a while when its details say so.
/// </summary>
[RequireComponent(typeof(EventoVida))]
[DisallowMultipleComponent]
public class Vida : MonoBehaviour
{
    [Tooltip("Vida inicial mientras nadie llame a SetVidaInicial")]
    [SerializeField] private int vidaInicial;

    private int vidaActual;

    private EventoVida eventoVida;

    private bool esInmuneDespuesDeGolpe = false;

    private float tiempoInmunidad;

    private bool esDanable = true;

    private void Awake()
    {
        eventoVida = GetComponent<EventoVida>();

        vidaActual = vidaInicial;
    }

    /// <summary>
    /// The owner has been initialised by now, so its details say whether a hit makes it immune.
    /// The first event shows full health.
    /// </summary>
    private void Start()
    {
        Personaje personaje = GetComponent<Personaje>();
        Enemigo enemigo = GetComponent<Enemigo>();

        if (personaje != null && personaje.detallesPersonaje != null)
        {
            esInmuneDespuesDeGolpe = personaje.detallesPersonaje.esInmuneDespuesDeGolpe;
            tiempoInmunidad = personaje.detallesPersonaje.tiempoInmunidad;
        }
        else if (enemigo != null && enemigo.detallesEnemigo != null)
        {
            esInmuneDespuesDeGolpe = enemigo.detallesEnemigo.esInmuneDespuesGolpe;
            tiempoInmunidad = enemigo.detallesEnemigo.tiempoDeInmunidad;
        }

        LlamarEventoVida();
    }

    /// <summary>
    /// A hit while immune does nothing.
    /// </summary>
    public void RecibirDano(int cantidadDano)
    {
        if (!esDanable)
        {
            return;
        }

        vidaActual -= cantidadDano;

        LlamarEventoVida();

        if (esInmuneDespuesDeGolpe)
        {
            StartCoroutine(RutinaInmunidad());
        }
    }

    private IEnumerator RutinaInmunidad()
    {
        esDanable = false;

        yield return new WaitForSeconds(tiempoInmunidad);

        esDanable = true;
    }

    public void SetVidaInicial(int vidaInicial)
    {
        this.vidaInicial = vidaInicial;
        vidaActual = vidaInicial;
    }

    private void LlamarEventoVida()
    {
        eventoVida.LlamadaEventoVidaCambiada((float)vidaActual / vidaInicial, vidaActual);
    }
}
