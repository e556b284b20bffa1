/*
 * Central component of a playable character. Its RequireComponent attributes add every event and
 * behaviour component it depends on, and Awake caches references to them in public fields that
 * ControlPersonaje and other scripts go through. Initialize must be called with a details asset
 * before the character is used: it builds the weapon list and sets the starting health. The
 * component listens for health changes and raises the destruction event once health drops to zero
 * or below.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Rendering;



[RequireComponent(typeof(SortingGroup))]

[RequireComponent(typeof(SpriteRenderer))]

[RequireComponent(typeof(Animator))]

[RequireComponent(typeof(BoxCollider2D))]

[RequireComponent(typeof(PolygonCollider2D))]

[RequireComponent(typeof(Rigidbody2D))]



[RequireComponent(typeof(IdleEvent))]



[RequireComponent(typeof(AnimarPersonaje))]



[RequireComponent(typeof(Idle))]





[RequireComponent(typeof(MovimientoPorVelocidadEvent))]



[RequireComponent(typeof(MovimientoPorVelocidad))]



[RequireComponent(typeof(MovimientoAPosicionEvent))]

[RequireComponent(typeof(MovimientoAPosicion))]





[RequireComponent(typeof(Vida))]

[RequireComponent(typeof(EventoVida))]





[RequireComponent(typeof(ControlPersonaje))]

[RequireComponent(typeof(EventoDestruccion))]

[RequireComponent(typeof(Destruccion))]



[RequireComponent(typeof(HacerDanoPorContacto))]

[RequireComponent(typeof(RecibirDanoPorContacto))]



[RequireComponent(typeof(AimArmaEvent))]

[RequireComponent(typeof(AimArma))]



[RequireComponent(typeof(SetArmaActivaEvent))]

[RequireComponent(typeof(ArmaActiva))]



[RequireComponent(typeof(DispararArmaEvent))]

[RequireComponent(typeof(ArmaDisparadaEvent))]

[RequireComponent(typeof(DispararArma))]



[RequireComponent(typeof(RecargarArmaEvent))]

[RequireComponent(typeof(ArmaRecargadaEvent))]

[RequireComponent(typeof(RecargarArma))]



[DisallowMultipleComponent]


public class Personaje : MonoBehaviour
{    

    [HideInInspector] public DetallesPersonajeSO detallesPersonaje;

    [HideInInspector] public Vida vida;

    [HideInInspector] public IdleEvent idleEvent;

    [HideInInspector] public AimArmaEvent aimArmaEvent;

    [HideInInspector] public SpriteRenderer spriteRenderer;

    [HideInInspector] public Animator animator;



    #region Movimiento

    [HideInInspector] public MovimientoPorVelocidadEvent movimientoPorVelocidadEvent;

    [HideInInspector] public MovimientoAPosicionEvent movimientoAPosicionEvent;

    #endregion



    #region Arma

    [HideInInspector] public SetArmaActivaEvent setArmaActivaEvent;

    [HideInInspector] public ArmaActiva armaActiva;

    [HideInInspector] public DispararArmaEvent dispararArmaEvent;

    [HideInInspector] public ArmaDisparadaEvent armaDisparadaEvent;

    [HideInInspector] public RecargarArmaEvent recargarArmaEvent;

    [HideInInspector] public ArmaRecargadaEvent armaRecargadaEvent;

    /// <summary>
    /// Public and replaced outright by ControlPersonaje when it reorders weapons, so other scripts
    /// should not keep a reference to an older list.
    /// </summary>
    public List<Arma> listaArmas = new List<Arma>();

    #endregion



    #region Personaje

    [HideInInspector] public EventoDestruccion eventoDestruccion;

    [HideInInspector] public EventoVida eventoVida;



    [HideInInspector] public ControlPersonaje controlPersonaje;

    #endregion



    /// <summary>
    /// Runs before OnEnable on this component, so eventoVida is already set when OnEnable
    /// subscribes to it.
    /// </summary>
    public void Awake()

    {

        //Cargo los componentes

        vida = GetComponent<Vida>();

        spriteRenderer = GetComponent<SpriteRenderer>();

        animator = GetComponent<Animator>();

        idleEvent = GetComponent<IdleEvent>();

        aimArmaEvent = GetComponent<AimArmaEvent>();



        movimientoPorVelocidadEvent = GetComponent<MovimientoPorVelocidadEvent>();

        movimientoAPosicionEvent = GetComponent<MovimientoAPosicionEvent>();



        setArmaActivaEvent = GetComponent<SetArmaActivaEvent>();

        armaActiva = GetComponent<ArmaActiva>();

        dispararArmaEvent = GetComponent<DispararArmaEvent>();

        armaDisparadaEvent = GetComponent<ArmaDisparadaEvent>();

        recargarArmaEvent = GetComponent<RecargarArmaEvent>();

        armaRecargadaEvent = GetComponent<ArmaRecargadaEvent>();





        eventoVida = GetComponent<EventoVida>();

        eventoDestruccion = GetComponent<EventoDestruccion>();



        controlPersonaje = GetComponent<ControlPersonaje>();

    }



    /// <summary>
    /// Weapons are built before health. Each added weapon raises the set-active-weapon event, so
    /// the last weapon in the list is active until ControlPersonaje.Start selects armaInicial.
    /// </summary>
    public void Initialize(DetallesPersonajeSO detallesPersonaje)

    {

        //Cargo los detalles del personaje(SO)

        this.detallesPersonaje = detallesPersonaje;



        CrearArmasInicialesPersonaje();



        //Configuro la vida del personaje

        SetVidaPersonaje();

    }



    private void OnEnable()

    {

        eventoVida.EnVidaCambia += EventoVida_EnCambioVida;

    }

    private void OnDisable()

    {

        eventoVida.EnVidaCambia -= EventoVida_EnCambioVida;

    }



    /// <summary>
    /// Logs every change, and passes true to the destruction event once health is zero or negative.
    /// </summary>
    private void EventoVida_EnCambioVida(EventoVida eventoVida, EventoVidaArgs eventoVidaArgs)

    {

        Debug.Log("Cantidad Vida = " + eventoVidaArgs.cantidadVida.ToString());

        //Personaje muere

        if (eventoVidaArgs.cantidadVida <= 0f)

        {

            eventoDestruccion.LlamadaEventoDestruccion(true);

        }

    }





    private void CrearArmasInicialesPersonaje()

    {

        // Clearing first means calling Initialize again rebuilds the weapons instead of adding a
        // second set.
        listaArmas.Clear();



        foreach (DetallesArmaSO armaDetalles in detallesPersonaje.listaArmaInicial)

        {

            AñadirArmaAPersonaje(armaDetalles);

        }



    }



    public void SetVidaPersonaje()

    {

        vida.SetVidaInicial(detallesPersonaje.cantidadVidaPersonaje);

    }



    public Vector3 GetPosicionPersonaje()

    {

        return transform.position;

    }



    //Arma del personaje

    public Arma AñadirArmaAPersonaje(DetallesArmaSO detallesArma)

    {

        // A new weapon starts with a full magazine and its full maximum ammo, and is not
        // reloading.
        Arma arma = new Arma()

        {

            detallesArma = detallesArma,

            tiempoRecargaArma = 0f,

            municionRestanteEnCargador = detallesArma.capacidadCargadorArma,

            municionRestanteArma = detallesArma.cantidadMaximaMunicion,

            isArmaRecargando = false 

        };



        listaArmas.Add(arma);

        // The 1-based position equals the list length after the add, e.g. the third weapon added
        // gets 3.
        arma.listaPosicionArma = listaArmas.Count;



        setArmaActivaEvent.LlamadaSetArmaActivaEvent(arma);



        return arma;

    }

}
