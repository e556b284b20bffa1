/*
 * Runs the game as a state machine driven from Update. It creates the player in Awake and
 * generates the level for the current index on the first frame. It then reacts to states set here
 * or by the enemy spawner. Room-changed events track the current room, and enemies-defeated events
 * rescan every room to choose boss stage, level completed or game won, while player death switches
 * to the lost state. Transitions run as coroutines over a shared fade overlay and message text,
 * and both the win and lose paths end by loading the main menu scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    [Space(10)]
    [Header("REFERENCIAS A GAME OBJECTS")]
    [Tooltip("Rellenar con el TMP en FadePamtallaUI")]
    [SerializeField] private TextMeshProUGUI mensajeTextoTMP;
    [Tooltip("Rellenar con la imagen fade en FadePantallaUI")]
    [SerializeField] private CanvasGroup canvasGroup;
    [Tooltip("Rellenar con el GameObject MennuPausa")]
    [SerializeField] private GameObject menuPausa;

    [Space(10)]
    [Header("NIVELES DUNGEON")]
    [Tooltip("Rellenar con los niveles Dungeon SO")]
    [SerializeField] private List<NivelDungeonSO> listaNivelesDungeon;
    [Tooltip ("Rellenar con el nivel prinvipal para probar. El primer nivel es el Nº 0")]
    [SerializeField] private int indiceActualListaNivelesDungeon;

    private Sala salaActual;
    private Sala salaAnterior;
    private DetallesPersonajeSO detallesPersonaje;
    private Personaje personaje;
    /// <summary>
    /// Public so SpawnerEnemigos can switch between playing and attacking states; gameStateAnterior
    /// holds the state to return to after a pause and marks the win and lose routines as already
    /// started.
    /// </summary>
    [HideInInspector] public GameState gameState;
    [HideInInspector] public GameState gameStateAnterior;
    /// <summary>
    /// Boss room found by the last scan in EnemigosSalaDerrotados, or null if that scan met no boss
    /// room.
    /// </summary>
    private SalaInstanciada salaBoss;

    protected override void Awake()
    {
        base.Awake();
        // Character details come from the persistent current-character asset, so the choice made
        // before this scene decides which prefab is spawned.
        detallesPersonaje = GameResources.Instance.personajeActual.detallesPersonaje;

        // INSTANCIAR PERSONAJE INICIAL
        InstanciarPersonaje();
    }

    /// <summary>
    /// Runs from Awake, so personaje exists before OnEnable subscribes to its destruction event and
    /// before other scripts' Start methods ask for it.
    /// </summary>
    private void InstanciarPersonaje()
    {
        // INSTANCIAR PERSONAJE
        GameObject personajeExemplar = Instantiate(detallesPersonaje.prefabPersonaje);

        // INICIALIZAR EL PERSONAJE
        personaje = personajeExemplar.GetComponent<Personaje>();
        personaje.Initialize(detallesPersonaje);
    }


    /// <summary>
    /// Relies on Awake having created the player, since Unity calls Awake before OnEnable on the
    /// same component.
    /// </summary>
    private void OnEnable()
    {
        StaticEventHandler.EnSalaCambiada += StaticEventHandler_EnSalaCambiada;
        StaticEventHandler.EnEnemigosSalaDerrotados += StaticEventHandler_EnEnemigosSalaDerrotados;

        // Suscribirse al evento destruccion del personaje
        personaje.eventoDestruccion.EnDestruccion += Personaje_EnDestruccion;
    }

    private void OnDisable()
    {
        StaticEventHandler.EnSalaCambiada -= StaticEventHandler_EnSalaCambiada;
        StaticEventHandler.EnEnemigosSalaDerrotados -= StaticEventHandler_EnEnemigosSalaDerrotados;

        // Desuscribirse al evento destruccion del personaje
        personaje.eventoDestruccion.EnDestruccion -= Personaje_EnDestruccion;
    }

    private void StaticEventHandler_EnSalaCambiada(SalaCambiadaEventArgs salaCambiadaEventArgs)
    {
        SetSalaActual(salaCambiadaEventArgs.sala);
    }

    private void StaticEventHandler_EnEnemigosSalaDerrotados(EnemigosSalaDerrotadosArgs enemigosSalaDerrotadosArgs)
    {
        EnemigosSalaDerrotados();
    }

    private void Personaje_EnDestruccion(EventoDestruccion eventoDestruccion, EventoDestruccionArgs eventoDestruccionArgs)
    {
        // The previous state is kept so the juegoPerdido case sees a value other than juegoPerdido
        // and starts the lose routine once.
        gameStateAnterior = gameState;
        gameState = GameState.juegoPerdido;
    }

    private void Start()
    {
        // Both fields start as juegoEmpezado so the first Update generates the level; the
        // zero-second fade blacks the screen straight away.
        gameStateAnterior = GameState.juegoEmpezado;
        gameState = GameState.juegoEmpezado;

        StartCoroutine(Fade(0f, 1f, 0f, Color.black));
    }

    private void Update()
    {
        HandleGameState();
    }

    private void HandleGameState()
    {
        // Cases that only watch Escape let the player pause; the others start one-off work and
        // guard against re-running on the next frame by changing gameState or gameStateAnterior.
        switch (gameState)
        {
            case GameState.juegoEmpezado:
                // Generates the level, then enters jugandoNivel and scans the rooms at once, so a
                // level whose rooms already count as clear can move straight to the boss or
                // completion states.
                PlayNivelDungeon(indiceActualListaNivelesDungeon);
                gameState = GameState.jugandoNivel;
                EnemigosSalaDerrotados();
                break;

            case GameState.jugandoNivel:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    MenuPausaJuego();
                }
                break;

            case GameState.atacandoEnemigos:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    MenuPausaJuego();
                }
                break;

            case GameState.bossStage:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    MenuPausaJuego();
                }
                break;

            case GameState.atacandoBoss:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    MenuPausaJuego();
                }
                break;

            case GameState.nivelCompletado:
                // NivelCompletado sets gameState back to jugandoNivel before its first yield, so
                // this coroutine is started only once.
                StartCoroutine(NivelCompletado());
                break;

            case GameState.jugegoGanado:
                if(gameStateAnterior != GameState.jugegoGanado)
                {
                    StartCoroutine(JuegoGanado());
                }
                break;

            case GameState.juegoPerdido:
                if (gameStateAnterior != GameState.juegoPerdido)
                {
                    // Para los mensajes, fades y cambios de nivel que aun estan en marcha
                    StopAllCoroutines();
                    StartCoroutine(JuegoPerdido());
                }
                break;

            case GameState.reiniciarJuego:
                ReiniciarJuego();
                break;

            case GameState.juegoPausado:               

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    MenuPausaJuego();
                }
                break;

            case GameState.viendoMapaDungeon:
                break;

        }
    }

    // Sala cambiada
    public void SetSalaActual(Sala sala)
    {
        salaAnterior = salaActual;

        salaActual = sala;
    }

    // Ver si todos los enemigos han sido derrotados en todas las salas
    private void EnemigosSalaDerrotados()
    {
        // Lanzar a true hasta que se cmplueba que no se cumple
        bool itsAllGoneZumbie = true;
        // Reset on each scan so a boss room from an earlier level is not reused.
        salaBoss = null;

        // Loop por los diccionarios de las salas en el dungeonBuilder
        foreach (KeyValuePair<string,Sala> kvp in DungeonBuilder.Instance.diccionarioDungeonBuilder)
        {
            // Boss rooms are only remembered, not checked here; a non-boss room with enemies left
            // ends the scan, possibly before the boss room is reached, which does not matter
            // because the flag is then false.
            if(kvp.Value.tipoNodoSala.esBossRoom)
            {
                salaBoss = kvp.Value.salaInstanciada;

            }else if (!kvp.Value.estaLimpiaDeEnemigos)
            {
                itsAllGoneZumbie = false;
                break;
            }
        }

        // All non-boss rooms clear and either no boss room or a cleared one means the level is
        // done; e.g. with 3 levels, index 0 or 1 gives nivelCompletado and index 2 gives
        // jugegoGanado.
        if((itsAllGoneZumbie && (salaBoss == null)) || itsAllGoneZumbie && salaBoss.sala.estaLimpiaDeEnemigos) 
        {
            // comprobar si es final del juego
            if (indiceActualListaNivelesDungeon < listaNivelesDungeon.Count - 1)
            {
                gameState = GameState.nivelCompletado;
            }
            else
            {
                gameState = GameState.jugegoGanado;
            }
        }
        else if(itsAllGoneZumbie)
        {
            gameState = GameState.bossStage;
            StartCoroutine(BossStage());
        }
    }

    public void MenuPausaJuego()
    {
        // Entering the pause remembers the current state and disables the player; leaving restores
        // that state and records juegoPausado as the previous one.
        if(gameState != GameState.juegoPausado)
        {
            menuPausa.SetActive(true);
            GetPersonaje().controlPersonaje.DeshabilitarPersonaje();
            gameStateAnterior = gameState;
            gameState = GameState.juegoPausado;
        }
        else if(gameState == GameState.juegoPausado)
        {
            menuPausa.SetActive(false);
            GetPersonaje().controlPersonaje.HabilitarPersonaje();
            gameState = gameStateAnterior;
            gameStateAnterior = GameState.juegoPausado;
        }
    }

    // Jugador dentro de la Dungeon
    private void PlayNivelDungeon(int indiceListaNivelesDungeon)
    {
        // GENERAR NIVEL PASANDOLE EL OBJETOS SPAWN CON LOS NODOS DEL NIVEL
        bool nivelDungeonCreada = DungeonBuilder.Instance.GenerarDungeon(listaNivelesDungeon[indiceListaNivelesDungeon]);


        // A failed generation is only logged; the code below still runs with whatever salaActual
        // holds.
        if(!nivelDungeonCreada)
        {
            Debug.LogError("No se puedo crear la dugeon a partir de las salas y nodos especificados");
        }


        // Llamada Evento Sala Cambiada
        StaticEventHandler.LlamadaSalaCambiada(salaActual);


        // COLOCAR AL PERSONAJE EN EL CENTRO DE LA SALA
        personaje.gameObject.transform.position = new Vector3((salaActual.limiteInferior.x + salaActual.limiteSuperior.x)/2f, (salaActual.limiteInferior.y + salaActual.limiteSuperior.y) / 2f, 0f);
        // The room's centre, e.g. bounds (0,0) to (20,10) giving (10,5,0), is snapped to the
        // nearest spawn position.
        personaje.gameObject.transform.position = HelperUtilities.GetPosicionSpawnMasCercana(personaje.gameObject.transform.position);

        // Started rather than awaited, so this method returns while the level title is still
        // showing.
        StartCoroutine(MostrarTextoNivelDungeon());
    }

    private IEnumerator MostrarTextoNivelDungeon()
    {
        // COJO EL DUNGEON SIN EL PERSONAJE
        StartCoroutine(Fade(0f, 1f, 0f, Color.black));

        // The player cannot move while the title is shown; control returns before the fade-in
        // begins.
        GetPersonaje().controlPersonaje.DeshabilitarPersonaje();

        // TEXTO NIVEL DUNGEON
        string textoPararMostrar = "NIVEL " + (indiceActualListaNivelesDungeon + 1).ToString() + "\n\n" + listaNivelesDungeon[indiceActualListaNivelesDungeon].nombreNivel.ToUpper();

        // For index 0 the title reads NIVEL 1 followed by the level name in capitals; it stays for
        // 2 seconds or until Enter is pressed.
        yield return StartCoroutine(RutinaMostrarMensaje(textoPararMostrar, Color.white, 2f));

        GetPersonaje().controlPersonaje.HabilitarPersonaje();

        // QUITO EL FADEIN DEL DUNGEON CON EL PERSONAJE
        yield return StartCoroutine(Fade(1f, 0f, 2f, Color.black));
    }

    private IEnumerator RutinaMostrarMensaje(string texto, Color color, float tiempo)
    {
        mensajeTextoTMP.SetText(texto);

        mensajeTextoTMP.color = color;

        // A positive time waits that many seconds or until Enter, whichever comes first; zero or
        // less waits for Enter alone.
        if (tiempo > 0f)
        {
            float temporizador = tiempo;

            while (temporizador > 0f && !Input.GetKeyDown(KeyCode.Return))
            {
                temporizador -= Time.deltaTime; 
                yield return null;
            }
        }
        else
        {
            // Espera hasta que el jugador presione la tecla
            while (!Input.GetKeyDown(KeyCode.Return))
            {
                yield return null;
            }
        }

        // One extra frame passes so the Enter press that ended the wait is no longer reported by
        // GetKeyDown when a following Enter wait begins.
        yield return null;
        mensajeTextoTMP.SetText("");
    }

    // BOSS ROOM
    private IEnumerator BossStage()
    {
        salaBoss.gameObject.SetActive(true);
        salaBoss.DesbloquearPuertas(0f);

        yield return new WaitForSeconds(2f);

        // The overlay uses black at 0.4 alpha, so the dungeon stays partly visible behind the
        // message.
        yield return StartCoroutine(Fade(0f, 1f, 2f, new Color(0f, 0f, 0f, 0.4f)));

        yield return StartCoroutine(RutinaMostrarMensaje("¡CONGRATULACIONES " + GameResources.Instance.personajeActual.nombrePersonaje + "!\nAHORA TU DEBER ES MATAR AL TIPO GRANDE\n",
            Color.white, 5f));

        yield return StartCoroutine(Fade(1f, 0f, 2f, new Color(0f, 0f, 0f, 0.4f)));

    }

    // COMPLETADA EL NIVEL DEL DUNGEON
    private IEnumerator NivelCompletado()
    {
        // Set before the first yield so HandleGameState, which started this coroutine, does not
        // start it again next frame; Escape can still pause during the transition.
        gameState = GameState.jugandoNivel;

        // PAREMOS UN RATITO
        yield return new WaitForSeconds(2f);
        yield return StartCoroutine(Fade(0f, 1f, 2f, new Color(0f, 0f, 0f, 0.4f)));
        yield return StartCoroutine(RutinaMostrarMensaje("¡CONGRATULACIONES " + GameResources.Instance.personajeActual.nombrePersonaje + "!\nHAS PASADO DE NIVEL, " +
            "AHORA VEAMOS\n¿QUE TAL SE TE DARÁ EL SIGUIENTE?", Color.white, 5f));

        yield return StartCoroutine(Fade(1f, 0f, 2f, new Color(0f, 0f, 0f, 0.4f)));
        // This message waits 5 seconds or for Enter, then the loop below waits for a fresh Enter
        // press.
        yield return StartCoroutine(RutinaMostrarMensaje("COJE TODO LO QUE PUEDAS Y CUANDO ESTES PREPARADO\nAPUCHARRALE AL ENTER", Color.white, 5f));

        // ESPERAMOS A LA TECLA ENTER
        while (!Input.GetKeyDown(KeyCode.Return))
        {
            yield return null;
        }

        yield return null;

        // PASAMOS AL SIGUIENTE NIVEL
        indiceActualListaNivelesDungeon++;

        PlayNivelDungeon(indiceActualListaNivelesDungeon);
    }

    // FADE
    public IEnumerator Fade(float startFadeAlpha, float targetAlpha, float segundosFade, Color colorFondoNegro)
    {
        // The overlay image takes the given colour while the CanvasGroup alpha is animated, so the
        // colour's own alpha multiplies the faded value.
        Image fadeImage = canvasGroup.GetComponent<Image>();

        fadeImage.color = colorFondoNegro;

        float time = 0f;

        // Lerp clamps its factor to 0..1: Fade(0,1,2) reaches 1 once time passes 2 seconds, and
        // with 0 seconds the first step divides by zero, the factor clamps to 1 and alpha jumps
        // straight to the target.
        while (time <= segundosFade)
        {
            time += Time.deltaTime;
            canvasGroup.alpha = Mathf.Lerp(startFadeAlpha, targetAlpha, time/segundosFade);
            yield return null;

        }
    }

    // JUEGO GANADO
    private IEnumerator JuegoGanado()
    {
        // Marking the previous state first stops the jugegoGanado case from starting this routine
        // again next frame.
        gameStateAnterior = GameState.jugegoGanado;
        GetPersonaje().controlPersonaje.DeshabilitarPersonaje();

        yield return StartCoroutine(Fade(0f, 1f, 2f, Color.black));

        yield return StartCoroutine(RutinaMostrarMensaje("¡CONGRATULACIONES " + GameResources.Instance.personajeActual.nombrePersonaje + "!\n!HAS CONSEGUIDO SALIR DE ESTE EXTRAÑO LUGAR\n",
            Color.white, 4f));

        // Zero time waits for Enter only; reiniciarJuego then sends the game to the main menu.
        yield return StartCoroutine(RutinaMostrarMensaje("PARECE QUE HAS PERDIDO LAS LLAVES DENTRO...\n ¡RAPIDO, DALE AL ENTER PARA IR A BUSCARLAS!",
            Color.white, 0f));

        gameState = GameState.reiniciarJuego;
    }

    // JUEGO PERDIDO
    private IEnumerator JuegoPerdido()
    {
        // Same guard as in JuegoGanado: the juegoPerdido case checks this value before starting
        // the routine.
        gameStateAnterior = GameState.juegoPerdido;
        GetPersonaje().controlPersonaje.DeshabilitarPersonaje();

        yield return new WaitForSeconds(1f);

        yield return StartCoroutine(Fade(0f, 1f, 2f, Color.black));

        // DESACTIVAR TODOS LOS ENEMIGOS EN PANTALLA
        Enemigo[] enemigoArray = FindObjectsOfType<Enemigo>();

        // Every active Enemigo in the scene is hidden behind the black screen before the message
        // shows.
        foreach (Enemigo enemigo in enemigoArray)
        {
            enemigo.gameObject.SetActive(false);
        }

        yield return StartCoroutine(RutinaMostrarMensaje("¡QUE PENA " + GameResources.Instance.personajeActual.nombrePersonaje + "!\n!TE HAS APALANCADO¿ \n",
            Color.white, 2f));

        yield return StartCoroutine(RutinaMostrarMensaje("DALE MUY FUERTE AL INTRO A VER SI ASI TE DESPIERTAS OTRA VEZ",
            Color.white, 0f));

        gameState = GameState.reiniciarJuego;
    }

    // REINICIAR JUEGO
    private void ReiniciarJuego()
    {
        SceneManager.LoadScene("MainMenuScene");
    }

    public Personaje GetPersonaje()
    {
        return personaje;
    }

    public Sprite GetIconoMiniMapPersonaje()
    {
        return detallesPersonaje.iconoMiniMapaPersonaje;
    }

    public Sala GetSalaActual()
    {
        return salaActual;
    }

    /// <summary>
    /// Uses the current index, so after NivelCompletado increments it, this returns the next
    /// level's settings.
    /// </summary>
    public NivelDungeonSO GetNivelActual()
    {
        return listaNivelesDungeon[indiceActualListaNivelesDungeon];
    }
}
