using UnityEngine;

/// <summary>
/// Enemigo de la dungeon: guarda sus detalles, toma la vida de su nivel y se destruye cuando la
/// vida llega a 0. Su movimiento lo lleva MovimientoEnemigo y su animación AnimarEnemigo.
/// </summary>
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(IdleEvent))]
[RequireComponent(typeof(Idle))]
[RequireComponent(typeof(MovimientoAPosicionEvent))]
[RequireComponent(typeof(MovimientoAPosicion))]
[RequireComponent(typeof(Vida))]
[RequireComponent(typeof(EventoVida))]
[RequireComponent(typeof(EventoDestruccion))]
[RequireComponent(typeof(Destruccion))]
[DisallowMultipleComponent]
public class Enemigo : MonoBehaviour
{
    [HideInInspector] public DetallesEnemigoSO detallesEnemigo;

    [HideInInspector] public MovimientoAPosicionEvent movimientoAPosicionEvent;

    [HideInInspector] public IdleEvent idleEvent;

    [HideInInspector] public Animator animator;

    private Vida vida;

    private EventoVida eventoVida;

    private EventoDestruccion eventoDestruccion;

    private void Awake()
    {
        // Cargar componentes
        movimientoAPosicionEvent = GetComponent<MovimientoAPosicionEvent>();
        idleEvent = GetComponent<IdleEvent>();
        animator = GetComponent<Animator>();
        vida = GetComponent<Vida>();
        eventoVida = GetComponent<EventoVida>();
        eventoDestruccion = GetComponent<EventoDestruccion>();
    }

    private void OnEnable()
    {
        eventoVida.EnVidaCambia += EventoVida_EnVidaCambia;
    }

    private void OnDisable()
    {
        eventoVida.EnVidaCambia -= EventoVida_EnVidaCambia;
    }

    /// <summary>
    /// At 0 health the enemy is destroyed (personajeMuerto false), which SpawnerEnemigos counts.
    /// </summary>
    private void EventoVida_EnVidaCambia(EventoVida eventoVida, EventoVidaArgs eventoVidaArgs)
    {
        if (eventoVidaArgs.cantidadVida <= 0)
        {
            eventoDestruccion.LlamadaEventoDestruccion(false);
        }
    }

    /// <summary>
    /// Called by SpawnerEnemigos right after the enemy is instantiated, before its Start.
    /// </summary>
    public void InicializarEnemigo(DetallesEnemigoSO detallesEnemigo, int numeroEnemigo, NivelDungeonSO nivelDungeon)
    {
        this.detallesEnemigo = detallesEnemigo;

        gameObject.name = detallesEnemigo.nombreEnemigo + " " + numeroEnemigo.ToString();

        SetVidaEnemigo(nivelDungeon);
    }

    // Vida del enemigo para el nivel de la dungeon
    private void SetVidaEnemigo(NivelDungeonSO nivelDungeon)
    {
        foreach (DetallesVidaEemigo detallesVidaEnemigo in detallesEnemigo.arrayDetallesVidaEnemigo)
        {
            if (detallesVidaEnemigo.nivelDungeon == nivelDungeon)
            {
                vida.SetVidaInicial(detallesVidaEnemigo.cantidadVidaEnemigo);
                return;
            }
        }
    }
}
