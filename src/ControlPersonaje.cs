/*
 * Reads keyboard and mouse input each frame and turns it into calls on the events held by the
 * sibling Personaje component, covering walking, idling, rolling, aiming, firing, reloading and
 * switching weapons. Awake caches the Personaje and the movement speed, and Start uses both to set
 * the animator speed and select the starting weapon. Update returns early while the character is
 * disabled or rolling. A roll runs as a coroutine on physics steps and can be cut short by any 2D
 * collision. Weapon selection uses a 1-based index into Personaje.listaArmas.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



[RequireComponent(typeof(Personaje))]

[DisallowMultipleComponent]



public class ControlPersonaje : MonoBehaviour


{

    [Tooltip("El SO contiene detalles como la velocidad de movimiento")]

    [SerializeField] private DetallesMovimientoSO detallesMovimiento;

    private Personaje personaje;

    /// <summary>
    /// Holds the left-button state from the previous frame so the fire event can tell a new press
    /// from a held button.
    /// </summary>
    private bool botonIzquierdoPresionadoFrameAnterior = false;

    private float velocidadMovimiento;

    private Coroutine coroutineRollPersonaje;

    private WaitForFixedUpdate waitForFixedUpdate;

    /// <summary>
    /// Set for the length of a roll coroutine, during which Update ignores all input and the
    /// cooldown does not tick.
    /// </summary>
    [HideInInspector] public bool isPersonajeRolling = false;

    /// <summary>
    /// Counts down in Update after a roll; a new roll is allowed once it reaches zero or below.
    /// </summary>
    private float temporizadorEnfriamientoRollPersonaje = 0f;

    /// <summary>
    /// 1-based position in personaje.listaArmas, so 1 means listaArmas[0].
    /// </summary>
    private int indiceActualArma = 1;

    /// <summary>
    /// While true, Update does nothing: no input is read and the roll cooldown stays frozen.
    /// </summary>
    private bool isMovimientoPersonajeDeshabilitado = false;



    private void Start()

    {

        waitForFixedUpdate = new WaitForFixedUpdate();



        // Depends on velocidadMovimiento, which Awake has already read.
        SetVelocidadAnimacionPersonaje();



        SetArmaInicial();

    }



    

    /// <summary>
    /// Walks the weapon list with a 1-based counter and selects the first weapon whose details
    /// asset is the character's armaInicial; if none matches, the selection is left unchanged.
    /// </summary>
    private void SetArmaInicial()

    {

        int index = 1;

        foreach (Arma arma in personaje.listaArmas)

        {

            if (arma.detallesArma == personaje.detallesPersonaje.armaInicial)

            {

                SetArmaPorIndice(index);

                return;

            }

            index++;

        }



    }



    /// <summary>
    /// Scales the animation to the movement speed, e.g. speed 12 against a base of 8 gives an
    /// animator speed of 1.5.
    /// </summary>
    private void SetVelocidadAnimacionPersonaje()

    {

        personaje.animator.speed = velocidadMovimiento / Settings.velocidadBaseParaAnimacionDePersonaje;



    }



    private void Awake()

    {

        personaje = GetComponent<Personaje>();

        velocidadMovimiento = detallesMovimiento.GetVelocidadMovimiento();

    }



    private void Update()

    {

        if (isMovimientoPersonajeDeshabilitado)

        {

            return;

        }



        if (isPersonajeRolling)

        {

            return;

        }

        InputMovimiento();

        InputArma();

        TemporizadorEnfriamientoRollPersonaje();

    }



    private void InputMovimiento()

    {

        float inputEnX = Input.GetAxisRaw("Horizontal");

        float inputEnY = Input.GetAxisRaw("Vertical");

        bool mousePresionado = Input.GetMouseButton(1);

        bool botonSpacePulsado = Input.GetKeyDown("space");



        Vector2 direccionInput = new Vector2(inputEnX, inputEnY);

        // A diagonal key press gives (1,1), length about 1.41; scaling by 0.7 gives (0.7,0.7),
        // length about 0.99, so diagonal walking is no faster than straight walking.
        if (inputEnY != 0 && inputEnX != 0)

        {

            direccionInput *= 0.7f;

        }

            



        if (direccionInput != Vector2.zero)

        {

            // Space uses GetKeyDown, so only the frame of the press can start a roll; on every
            // other frame with a direction held the character simply walks.
            if (!botonSpacePulsado)

            {

                //Personaje se mueve con velocidad...

                personaje.movimientoPorVelocidadEvent.LlamadaMovimientoPorVelocidadEvent(direccionInput, velocidadMovimiento);

                

            }

            else

            {



                // Holding the right mouse button turns the space press into a normal walk. If the
                // button is not held and the cooldown is still running, no movement event is
                // raised that frame.
                if (mousePresionado)

                {

                    personaje.movimientoPorVelocidadEvent.LlamadaMovimientoPorVelocidadEvent(direccionInput, velocidadMovimiento);

                    

                }

                else if (temporizadorEnfriamientoRollPersonaje <= 0f)

                {

                    RollPersonaje(direccionInput);

                }



            }

        }

        else

        {

            // Raised on every frame without direction input, not only when movement stops.
            personaje.idleEvent.LlamadaIdleEvent();

        }



    }

    private void RollPersonaje(Vector3 direccion)

    {

        coroutineRollPersonaje = StartCoroutine(RutinaRollPersonaje(direccion));

    }



    /// <summary>
    /// Aims at a point distanciaRoll along the input direction, so a 0.7-scaled diagonal also
    /// shortens the roll. Each physics step it raises the move-to-position event until the
    /// character is within 0.2 units, then snaps to the target and starts the cooldown.
    /// </summary>
    private IEnumerator RutinaRollPersonaje(Vector3 direccion)

    {

        float distanciaMinima = 0.2f;

        isPersonajeRolling = true;

        Vector3 posicionObjetivo = personaje.transform.position + direccion * detallesMovimiento.distanciaRoll;



        while (Vector3.Distance(personaje.transform.position, posicionObjetivo) > distanciaMinima)

        {

            personaje.movimientoAPosicionEvent.LlamadaMovimientoAPosicionEvent(posicionObjetivo, personaje.transform.position, detallesMovimiento.velocidadRoll, direccion, isPersonajeRolling);

            yield return waitForFixedUpdate;

        }



        isPersonajeRolling = false;

        temporizadorEnfriamientoRollPersonaje = detallesMovimiento.enfriamientoRoll;

        personaje.transform.position = posicionObjetivo;

    }



    public void HabilitarPersonaje()

    {

        isMovimientoPersonajeDeshabilitado = false;

    }



    /// <summary>
    /// Raises idle once so the character stops moving, since Update will raise no more movement
    /// events while disabled.
    /// </summary>
    public void DeshabilitarPersonaje()

    {

        isMovimientoPersonajeDeshabilitado = true;

        personaje.idleEvent.LlamadaIdleEvent();

    }



    private void TemporizadorEnfriamientoRollPersonaje()

    {

        // Only counts down while the value is at or above zero, so it ends slightly negative and
        // then stays there.
        if (temporizadorEnfriamientoRollPersonaje >= 0)

        {

            temporizadorEnfriamientoRollPersonaje -= Time.deltaTime;

        }

    }



    #region ARMA

    private void InputArma()

    {

        Vector3 direccionArma;

        float armaGradosAngulo, personajeGradosAngulo;

        DireccionAim personajeDireccionAim;



        // Aim runs first because the fire call reuses the direction and angles it computes this
        // frame.
        AimArmaInput(out direccionArma, out armaGradosAngulo, out personajeGradosAngulo, out personajeDireccionAim);

        InputDispararArma(direccionArma, armaGradosAngulo, personajeGradosAngulo, personajeDireccionAim);

        RecargarArmaInput();

        InputCambioDeArma();

    }



    /// <summary>
    /// The weapon direction is measured from the weapon's fire point and the character direction
    /// from the character's origin. The character angle picks the facing (DireccionAim), and the
    /// weapon angle rotates the weapon.
    /// </summary>
    private void AimArmaInput(out Vector3 direccionArma, out float armaGradosAngulo, out float personajeGradosAngulo, out DireccionAim personajeDireccionAim)

    {



        Vector3 posicionMouseWorld = HelperUtilities.GetPosicionMouseWorld();



        direccionArma = posicionMouseWorld - personaje.armaActiva.GetPosicionDisparo();

        Vector3 direccionPersonaje = posicionMouseWorld - personaje.transform.position;



        armaGradosAngulo = HelperUtilities.GetAnguloDeVector(direccionArma);

        personajeGradosAngulo = HelperUtilities.GetAnguloDeVector(direccionPersonaje);



        personajeDireccionAim = HelperUtilities.GetDireccionAim(personajeGradosAngulo);

        personaje.aimArmaEvent.LlamadaAimArmaEvent(personajeDireccionAim, personajeGradosAngulo, armaGradosAngulo, direccionArma);

    }



    private void InputDispararArma(Vector3 direccionArma, float armaGradosAngulo, float personajeGradosAngulo, DireccionAim personajeDireccionAim)

    {

        if (Input.GetMouseButton(0))

        {

            // The previous-frame flag is passed before it is updated, so on the first frame of a
            // press the receiver gets true and false.
            personaje.dispararArmaEvent.LlamadaEnDisparoArma(true,

                                                botonIzquierdoPresionadoFrameAnterior,

                                                personajeDireccionAim,

                                                personajeGradosAngulo,

                                                armaGradosAngulo,

                                                direccionArma);



            botonIzquierdoPresionadoFrameAnterior = true;

            

        }

        else

        {

            botonIzquierdoPresionadoFrameAnterior = false;

        }

    }



    private void InputCambioDeArma()

    {

        // Scrolling down selects the previous weapon and scrolling up the next.
        if (Input.mouseScrollDelta.y < 0f)

        {

            ArmaAnterior();

        }



        if (Input.mouseScrollDelta.y > 0f)

        {

            ArmaSiguiente();



        }



        if (Input.GetKeyDown(KeyCode.Alpha1))

        {

            SetArmaPorIndice(1);

        }



        if (Input.GetKeyDown(KeyCode.Alpha2))

        {

            SetArmaPorIndice(2);

        }



        if (Input.GetKeyDown(KeyCode.Alpha3))

        {

            SetArmaPorIndice(3);

        }



        if (Input.GetKeyDown(KeyCode.Alpha4))

        {

            SetArmaPorIndice(4);

        }



        if (Input.GetKeyDown(KeyCode.Alpha5))

        {

            SetArmaPorIndice(5);

        }



        if (Input.GetKeyDown(KeyCode.Alpha6))

        {

            SetArmaPorIndice(6);

        }

        if (Input.GetKeyDown(KeyCode.Alpha7))

        {

            SetArmaPorIndice(7);

        }

        if (Input.GetKeyDown(KeyCode.Alpha8))

        {

            SetArmaPorIndice(8);

        }

        if (Input.GetKeyDown(KeyCode.Alpha9))

        {

            SetArmaPorIndice(9);

        }



        if (Input.GetKeyDown(KeyCode.Alpha0))

        {

            // The 0 key maps to slot 10, after 1 to 9.
            SetArmaPorIndice(10);

        }



        if (Input.GetKeyDown(KeyCode.Minus))

        {

            SetArmaActualPrimeraEnLaLista();

        }



    }



    /// <summary>
    /// Indices past the end of the list are ignored, e.g. pressing 5 with three weapons leaves the
    /// selection unchanged.
    /// </summary>
    private void SetArmaPorIndice(int indiceArma)

    {

        if (indiceArma - 1 < personaje.listaArmas.Count)

        {

            indiceActualArma = indiceArma;

            personaje.setArmaActivaEvent.LlamadaSetArmaActivaEvent(personaje.listaArmas[indiceArma - 1]);

        }



    }



    /// <summary>
    /// Wraps forward: with three weapons, next from slot 3 goes to slot 1.
    /// </summary>
    private void ArmaSiguiente()

    {

        indiceActualArma++;

        if (indiceActualArma > personaje.listaArmas.Count)

        {

            indiceActualArma = 1;

        }

        SetArmaPorIndice(indiceActualArma);

    }

   



    /// <summary>
    /// Wraps backward: previous from slot 1 goes to the last slot.
    /// </summary>
    private void ArmaAnterior()

    {

        indiceActualArma--;

        if (indiceActualArma < 1)

        {

            indiceActualArma = personaje.listaArmas.Count;

        }

        SetArmaPorIndice(indiceActualArma);

    }





    private void RecargarArmaInput()

    {

        Arma armaActual = personaje.armaActiva.GetArmaActual();



        if (armaActual.isArmaRecargando)

            return;



        // Reloading goes ahead only if the weapon is not already reloading, this check passes, and
        // the magazine is not full.
        if (armaActual.municionRestanteArma < armaActual.detallesArma.capacidadCargadorArma && !armaActual.detallesArma.tieneMunicionInfinita)

            return;



        if (armaActual.municionRestanteEnCargador == armaActual.detallesArma.capacidadCargadorArma)

            return;



        if (Input.GetKeyDown(KeyCode.R))

        {

            personaje.recargarArmaEvent.LlamarRecargaArmaEvent(personaje.armaActiva.GetArmaActual(), 0);

        }

    }

        

    #endregion



    /// <summary>
    /// Any contact during a roll ends it at once. The position is not snapped to the target and the
    /// cooldown is not started.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)

    {

        StopRutinaRollPersonaje();

    }

    private void OnCollisionStay2D(Collision2D collision)

    {

        StopRutinaRollPersonaje();

    }

    private void StopRutinaRollPersonaje()

    {

        if (coroutineRollPersonaje != null)

        {

            StopCoroutine(coroutineRollPersonaje);

            isPersonajeRolling = false;

        }

    }



    #region Util

    /// <summary>
    /// Moves the current weapon to the front and keeps the others in their order, renumbering
    /// listaPosicionArma from 1. With [A,B,C] and B selected the list becomes [B,A,C] and slot 1 is
    /// selected.
    /// </summary>
    private void SetArmaActualPrimeraEnLaLista()

    {

        List<Arma> armasTemporales = new List<Arma>();

        Arma arma = personaje.listaArmas[indiceActualArma - 1];

        arma.listaPosicionArma = 1;

        armasTemporales.Add(arma);



        int index = 2;

        

        foreach (Arma armaEnLista in personaje.listaArmas)

        {

            if(armaEnLista != arma)

            {

                armasTemporales.Add(armaEnLista);

                armaEnLista.listaPosicionArma = index;

                index++;

            }

        }



        personaje.listaArmas = armasTemporales;



        indiceActualArma = 1;



        SetArmaPorIndice(indiceActualArma);

    }



    #endregion



}
