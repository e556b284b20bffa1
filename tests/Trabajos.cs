// One short test for each job of the game (JOBS.md), played through the example's scenes.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Juego;

public class Trabajos
{
    /// <summary>
    /// The main menu shows one panel next to MainMenuScene at a time, either character selection or
    /// instructions. The buttons swap between them, PlayGame loads MainScene alone, and QuitGame
    /// sets Application.haSalido.
    /// </summary>
    [Fact]
    public void Job01_MainMenu()
    {
        Empezar();
        Assert.Equal(new[] { "MainMenuScene", "SeleccionPersonajeScene" }, Escenas);
        // "VOLVER" only belongs to the instructions panel and "JUGAR" only to selection; the
        // asserts use both to tell which is showing.
        Assert.DoesNotContain("VOLVER", Textos);

        Program.Pulsar("CargarInstrucciones");
        Frames(1);
        Assert.Equal(new[] { "MainMenuScene", "InstruccionesScene" }, Escenas);
        Assert.Contains("VOLVER", Textos);
        Assert.DoesNotContain("JUGAR", Textos);

        Program.Pulsar("CargarSeleccionCampeon");
        Frames(1);
        Assert.Equal(new[] { "MainMenuScene", "SeleccionPersonajeScene" }, Escenas);
        Assert.Contains("JUGAR", Textos);
        Assert.DoesNotContain("VOLVER", Textos);

        Program.Pulsar("PlayGame");
        Frames(1);
        Assert.Equal(new[] { "MainScene" }, Escenas);

        // Starting again puts the menu back, so the quit button can be pressed.
        Empezar();
        Program.Pulsar("QuitGame");
        Assert.True(Application.haSalido);
    }

    /// <summary>
    /// Character cards show Zoe and then Hugo with their own hand, weapon and animator. The row of
    /// cards moves 4 units per step and stays put at either end. For example, two presses of next
    /// from Zoe at x 0 reach Hugo at -4, and the second press changes nothing. The typed name is
    /// stored in upper case, and the chosen character is the one spawned.
    /// </summary>
    [Fact]
    public void Job02_CharacterSelection()
    {
        Empezar();
        SeleccionPersonajeUI[] cartas = Object.FindObjectsOfType<SeleccionPersonajeUI>();
        PersonajeActualSO actual = Anfitrion.recursos.personajeActual;
        Assert.Equal(new[] { "Mano_Zoe", "Mano_Hugo" }, cartas.Select(c => c.spriteRendererManoPersonaje.sprite.name));
        Assert.Equal("Pistola", cartas[1].spriteRendererArmaPersonaje.sprite.name);
        Assert.Equal("Animator_Hugo", cartas[1].animator.runtimeAnimatorController.name);
        Transform fila = cartas[0].transform.parent;

        Program.Pulsar("SiguientePersonaje");
        Program.Pulsar("SiguientePersonaje");
        // Sixty frames let the row finish sliding before its position is read.
        Frames(60);
        Assert.Equal("Hugo", actual.detallesPersonaje.nombrePersinaje);
        Assert.Equal(-4f, fila.localPosition.x);

        Program.Pulsar("PersonajeAnterior");
        Program.Pulsar("PersonajeAnterior");
        Frames(60);
        Assert.Equal("Zoe", actual.detallesPersonaje.nombrePersinaje);
        Assert.Equal(0f, fila.localPosition.x);

        Program.Pulsar("SiguientePersonaje");
        // The name is typed in lower case to show that it gets upper-cased.
        Object.FindObjectsOfType<TMP_InputField>().First().text = "ana";
        Program.Pulsar("ActualizarNombrePersonaje");
        Assert.Equal("ANA", actual.nombrePersonaje);
        Program.Pulsar("PlayGame");
        Frames(2);
        // The player object is a clone of Hugo's prefab, so the selection carries over into
        // MainScene.
        Assert.Equal("Hugo", Jugador.detallesPersonaje.nombrePersinaje);
        Assert.Equal("Hugo(Clone)", Jugador.name);
    }

    /// <summary>
    /// Checks the generated first level: five named rooms. Each is placed with its object at its
    /// lower bound and one Puerta per connected doorway. No two rooms' bounds overlap. Every child
    /// has a connected doorway within 1.1 units of one of its parent's, and a corridor's axis
    /// follows that doorway.
    /// </summary>
    [Fact]
    public void Job03_DungeonGeneration()
    {
        Jugar();
        Assert.Equal(new[] { "boss", "entrada", "pasillo1", "pasillo2", "sala" }, Salas.Keys.OrderBy(k => k));
        foreach (Sala sala in Salas.Values)
        {
            Assert.True(sala.estaPosicionada);
            Assert.Equal(new Vector3(sala.limiteInferior.x, sala.limiteInferior.y, 0f), sala.salaInstanciada.transform.position);
            Assert.Equal(sala.listaPuertas.Count(p => p.isConnected), sala.salaInstanciada.GetComponentsInChildren<Puerta>().Length);
            // The bounds are compared with <= on both axes, so rooms that merely share an edge
            // also count as overlapping.
            Assert.All(Salas.Values.Where(otra => otra != sala), otra => Assert.False(
                sala.limiteInferior.x <= otra.limiteSuperior.x && otra.limiteInferior.x <= sala.limiteSuperior.x
                && sala.limiteInferior.y <= otra.limiteSuperior.y && otra.limiteInferior.y <= sala.limiteSuperior.y));
            // Only the entrance has an empty parent id, so only it skips the doorway checks.
            if (sala.idSalaPadre != "")
            {
                // La puerta del padre y la del hijo quedan conectadas, una junto a la otra
                Sala padre = Salas[sala.idSalaPadre];
                // Single requires exactly one connected child doorway next to a connected parent
                // doorway.
                Doorway puertaHijo = sala.listaPuertas.Single(h => h.isConnected && padre.listaPuertas.Any(p => p.isConnected && Vector3.Distance(Mundo(padre, p), Mundo(sala, h)) < 1.1f));
                // A north or south doorway means a north-south corridor, and any other orientation
                // an east-west one.
                bool ejeNS = puertaHijo.orientation == Orientation.north || puertaHijo.orientation == Orientation.south;
                if (sala.id.StartsWith("pasillo"))
                {
                    Assert.Equal(ejeNS, sala.tipoNodoSala.esPasilloNS);
                    Assert.Equal(!ejeNS, sala.tipoNodoSala.esPasilloEW);
                }
            }
        }
    }

    /// <summary>
    /// Plays two levels through their messages. Level 1 starts with a fully shown title and the
    /// player at (7, 5). Clearing "sala" brings the boss message, bossStage and locked boss doors.
    /// Clearing the boss leads to the next-level prompt, and Enter shows level 2. Clearing every
    /// room of the second level wins the game with the player's name, and Enter goes back to the
    /// main menu.
    /// </summary>
    [Fact]
    public void Job04_LevelFlow()
    {
        Empezar();
        Program.Pulsar("PlayGame");
        Frames(3);
        Assert.Equal("NIVEL 1\n\nLA CRIPTA", Mensaje());
        Assert.Equal(1f, Object.FindObjectsOfType<CanvasGroup>().Single().alpha);
        Assert.Equal(new Vector3(7f, 5f, 0f), Jugador.transform.position);

        // The player only moves once the title message has gone.
        Hasta(() => Mensaje() == "");
        EntrarEn("pasillo1");
        EntrarEn("sala");
        LimpiarSala("sala");
        Hasta(() => Mensaje().StartsWith("¡CONGRATULACIONES"));
        Assert.Equal(GameState.bossStage, GameManager.Instance.gameState);
        Assert.Contains("TIPO GRANDE", Mensaje());
        // The boss doors' colliders are on, so the way to the boss stays shut for now.
        Assert.All(Salas["boss"].salaInstanciada.GetComponentsInChildren<Puerta>(), p => Assert.True(p.GetComponent<BoxCollider2D>().enabled));

        EntrarEn("pasillo2");
        EntrarEn("boss");
        LimpiarSala("boss");
        Hasta(() => Mensaje().Contains("HAS PASADO DE NIVEL"));
        Hasta(() => Mensaje().Contains("APUCHARRALE AL ENTER"));
        // Three hundred frames pass before Enter, so the key reaches the game after the prompt has
        // been shown for a while.
        Frames(300);
        Tecla("return");
        Hasta(() => Mensaje().StartsWith("NIVEL"));
        Assert.Equal("NIVEL 2\n\nLAS CATACUMBAS", Mensaje());

        // Starts directly on the second level and clears its rooms in their order from entrance to
        // boss.
        Jugar(nivel: 1);
        foreach (string id in new[] { "pasillo1", "sala", "pasillo2", "boss" })
        {
            EntrarEn(id);
            LimpiarSala(id);
        }
        Hasta(() => Mensaje().Contains("HAS CONSEGUIDO SALIR"));
        Assert.Equal(GameState.jugegoGanado, GameManager.Instance.gameState);
        Assert.Contains("ANA", Mensaje());
        Hasta(() => Mensaje().Contains("DALE AL ENTER"));
        Tecla("return");
        Hasta(() => Escenas[0] == "MainMenuScene");
    }

    /// <summary>
    /// A 100-point hit kills the player, whose object is turned off at once. The loss message then
    /// appears with the player's name, test enemies are gone, and Enter returns to the main menu.
    /// </summary>
    [Fact]
    public void Job05_Loss()
    {
        Jugar();
        Tecla("t");
        Assert.Single(Enemigos);
        Personaje jugador = Jugador;
        jugador.vida.RecibirDano(100);
        Assert.False(jugador.gameObject.activeSelf);
        Hasta(() => Mensaje().Contains("QUE PENA ANA"));
        Assert.Empty(Enemigos);
        Hasta(() => Mensaje().Contains("DALE MUY FUERTE AL INTRO"));
        Tecla("return");
        Frames(3);
        Assert.Equal("MainMenuScene", Escenas[0]);
    }

    /// <summary>
    /// Escape shows the pause menu and sets Time.timeScale to 0, so holding D moves nothing. A
    /// second Escape resumes at scale 1. Leaving for the main menu from the pause screen must also
    /// leave the scale at 1.
    /// </summary>
    [Fact]
    public void Job06_Pause()
    {
        Jugar();
        Tecla("escape");
        Assert.Contains("MENU PRINCIPAL", Textos);
        Assert.Equal(0f, Time.timeScale);
        Vector3 antes = Jugador.transform.position;
        Sostener("d");
        Frames(10);
        Assert.Equal(antes, Jugador.transform.position);
        Soltar("d");

        Tecla("escape");
        Assert.DoesNotContain("MENU PRINCIPAL", Textos);
        Assert.Equal(1f, Time.timeScale);
        Sostener("d");
        Frames(10);
        Soltar("d");
        Assert.True(Jugador.transform.position.x > antes.x);

        Tecla("escape");
        Program.Pulsar("CargarMainMenu");
        Frames(1);
        Assert.Equal("MainMenuScene", Escenas[0]);
        // The menu is reached from the paused state, so this checks that time was set back to 1 on
        // the way out.
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Vector equality within 0.01 units; the failure message shows both vectors.
    /// </summary>
    private static void Cerca(Vector3 esperado, Vector3 real) => Assert.True(Vector3.Distance(esperado, real) < 0.01f, esperado + " != " + real);

    /// <summary>
    /// Reads an animator bool by the parameter id kept in Settings.
    /// </summary>
    private static bool Bandera(Animator animator, int parametro) => animator.GetBool(parametro);

    /// <summary>
    /// Holding D gives a velocity of (8, 0), and 10 frames of 0.02 s at speed 8 move the player 10
    /// × 8 × 0.02 = 1.6 units. Adding W gives 5.6 on each axis. Releasing both stops the body
    /// within 2 frames, and the animator switches from moving to idle.
    /// </summary>
    [Fact]
    public void Job07_WalkAndIdle()
    {
        Jugar();
        Sostener("d");
        // Three frames let the movement start before positions are measured.
        Frames(3);
        Vector3 inicio = Jugador.transform.position;
        Frames(10);
        Assert.Equal(new Vector2(8f, 0f), Jugador.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(inicio.x + 10 * 8f * 0.02f, Jugador.transform.position.x, 3);
        Assert.True(Bandera(Jugador.animator, Settings.isMoving));
        Assert.False(Bandera(Jugador.animator, Settings.isIdle));

        Sostener("w");
        Frames(2);
        Assert.Equal(new Vector2(5.6f, 5.6f), Jugador.GetComponent<Rigidbody2D>().velocity);

        Soltar("d", "w");
        Frames(2);
        Vector3 parado = Jugador.transform.position;
        Frames(5);
        Assert.Equal(parado, Jugador.transform.position);
        Assert.Equal(Vector2.zero, Jugador.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Bandera(Jugador.animator, Settings.isIdle));
        Assert.False(Bandera(Jugador.animator, Settings.isMoving));
    }

    /// <summary>
    /// Space while holding D starts a roll at once. It carries the player exactly 3 units right and
    /// plays the right-roll flag. A second roll right away is refused, and an enemy in the way
    /// stops a roll short of its distance.
    /// </summary>
    [Fact]
    public void Job08_Roll()
    {
        Jugar();
        ControlPersonaje control = Jugador.controlPersonaje;
        Vector3 inicio = Jugador.transform.position;
        Sostener("d");
        Tecla("space");
        Soltar("d");
        Assert.True(control.isPersonajeRolling);
        Frames(1);
        Assert.True(Bandera(Jugador.animator, Settings.rollRight));
        Hasta(() => !control.isPersonajeRolling, 50);
        Assert.Equal(inicio + new Vector3(3f, 0f, 0f), Jugador.transform.position);

        // Enfriamiento: otro roll enseguida no sale
        Sostener("d");
        Tecla("space");
        Assert.False(control.isPersonajeRolling);
        Soltar("d");

        // Un choque corta el roll antes de su destino
        CaminarHasta(new Vector3(8.5f, 8f, 0f));
        Input.MoverRaton(Screen.width, Screen.height);
        Tecla("t");
        Assert.Single(Enemigos);
        // Sixty frames let the roll cooldown run out before the third roll.
        Frames(60);
        Vector3 antes = Jugador.transform.position;
        Sostener("d");
        Tecla("space");
        Soltar("d");
        Hasta(() => !control.isPersonajeRolling, 50);
        // A roll that met the enemy covers less than 2.5 of its 3 units.
        Assert.True(Jugador.transform.position.x < antes.x + 2.5f);
    }

    /// <summary>
    /// The weapon pivot turns to the aim angle. Aiming left flips its y scale to -1 and aiming
    /// right keeps it at 1. Only the matching aim flag is on, for example (1, 1.2) gives atan2(1.2,
    /// 1) ≈ 50.2° and aimUpRight.
    /// </summary>
    [Fact]
    public void Job09_Aim()
    {
        Jugar();
        Transform pivote = Jugador.GetComponentsInChildren<Transform>().First(t => t.name == "PuntoRotacionArma");
        Apuntar(new Vector2(-1f, 0f));
        Assert.Equal(180f, Mathf.Abs(pivote.eulerAngles.z), 1);
        Assert.Equal(-1f, pivote.localScale.y);
        Assert.Equal(new[] { "aimLeft" }, Jugador.animator.ParametrosActivos().Where(p => p.StartsWith("aim")));

        Apuntar(new Vector2(1f, 1.2f));
        Assert.Equal(50.2f, pivote.eulerAngles.z, 0);
        Assert.Equal(1f, pivote.localScale.y);
        Assert.Equal(new[] { "aimUpRight" }, Jugador.animator.ParametrosActivos().Where(p => p.StartsWith("aim")));
    }

    /// <summary>
    /// Every bullet currently in the scene.
    /// </summary>
    private static Municion[] Balas => Object.FindObjectsOfType<Municion>();

    /// <summary>
    /// A pistol bullet moves 10 × 20 × 0.02 = 4 units in 10 frames and drifts sideways by less than
    /// 4 % of its travel. Holding fire for 50 frames leaves 5 or 6 bullets in flight, and all are
    /// gone 60 frames later. One hit takes the 20-point enemy to 10, and each rifle shot takes one
    /// round from both the magazine and the reserve.
    /// </summary>
    [Fact]
    public void Job10_Fire()
    {
        Jugar();
        Apuntar(new Vector2(1f, 0f));
        Input.PulsarTecla(KeyCode.Mouse0);
        Frames(1);
        Municion bala = Balas.Single();
        Vector3 salida = bala.transform.position;
        Frames(10);
        Vector3 recorrido = bala.transform.position - salida;
        // The distance is measured from the bullet's first frame, so it spans exactly 10 frames of
        // flight.
        Assert.Equal(10 * 20f * 0.02f, recorrido.magnitude, 2);
        Assert.True(Mathf.Abs(recorrido.y) < recorrido.x * 0.04f);
        Frames(39);
        Input.SoltarTecla(KeyCode.Mouse0);
        Assert.InRange(Balas.Length, 5, 6);
        Frames(60);
        Assert.Empty(Balas);

        // Un impacto baja la vida del enemigo
        Tecla("t");
        Enemigo enemigo = Enemigos.Single();
        // -1 marks that no life event has arrived yet.
        int vidaEnemigo = -1;
        enemigo.GetComponent<EventoVida>().EnVidaCambia += (e, args) => vidaEnemigo = args.cantidadVida;
        Frames(1);
        Apuntar(enemigo.transform.position - Jugador.transform.position);
        Tecla("mouse0");
        Hasta(() => vidaEnemigo < 20, 100);
        Assert.Equal(10, vidaEnemigo);

        // El rifle gasta munición del cargador y de la reserva
        Tecla("2");
        Frames(15);
        Tecla("mouse0");
        Frames(2);
        Arma rifle = Jugador.armaActiva.GetArmaActual();
        // 6 → 5 in the magazine and 30 → 29 in the reserve: the reserve counts every round, the
        // loaded ones included.
        Assert.Equal(5, rifle.municionRestanteEnCargador);
        Assert.Equal(29, rifle.municionRestanteArma);
    }

    /// <summary>
    /// Clicks fire once per call and then waits 10 frames, more than the rifle's 5-frame cooldown,
    /// so every click fires.
    /// </summary>
    private static void Disparar(int veces)
    {
        for (int i = 0; i < veces; i++)
        {
            Tecla("mouse0");
            Frames(10);
        }
    }

    /// <summary>
    /// Two shots leave 4 of 6 loaded. R reloads in 70–80 frames to a full magazine with the reserve
    /// still at 28. Seven more shots empty it, 6 fire and the seventh starts a reload, ending at 6
    /// and 22. A rifle reload cut off by switching weapons resumes when the rifle comes back.
    /// </summary>
    [Fact]
    public void Job11_Reload()
    {
        Jugar();
        Apuntar(new Vector2(1f, 0f));
        Tecla("2");
        Arma rifle = Jugador.armaActiva.GetArmaActual();
        Disparar(2);
        Tecla("r");
        Assert.True(rifle.isArmaRecargando);
        Frames(70);
        Assert.True(rifle.isArmaRecargando);
        Frames(10);
        Assert.False(rifle.isArmaRecargando);
        Assert.Equal(6, rifle.municionRestanteEnCargador);
        // A reload does not change the reserve count, since the reserve already includes the
        // loaded rounds.
        Assert.Equal(28, rifle.municionRestanteArma);

        // Un cargador vacío pide la recarga al disparar
        Disparar(7);
        Assert.True(rifle.isArmaRecargando);
        Frames(80);
        Assert.Equal(6, rifle.municionRestanteEnCargador);
        Assert.Equal(22, rifle.municionRestanteArma);

        // Recarga interrumpida por la de otra arma: al volver al rifle sigue donde iba
        Disparar(1);
        Tecla("r");
        Frames(25);
        Tecla("1");
        Disparar(1);
        Tecla("r");
        Frames(60);
        Assert.True(rifle.isArmaRecargando);
        Tecla("2");
        Frames(30);
        // Thirty frames after switching back, the rifle is still reloading. It finishes within 40
        // frames, under the 70 that a fresh reload needs, so it continued rather than restarted.
        Assert.True(rifle.isArmaRecargando);
        Frames(10);
        Assert.False(rifle.isArmaRecargando);
        Assert.Equal(6, rifle.municionRestanteEnCargador);
    }

    /// <summary>
    /// The mouse wheel cycles through the weapon list and wraps around both ways. Number keys
    /// select existing slots, and 3 is ignored with only two weapons. Minus moves the current
    /// weapon to the front and renumbers the slots 1 and 2. The weapon sprite, its four-point
    /// collider and the fire point follow the current weapon.
    /// </summary>
    [Fact]
    public void Job12_SwitchWeapon()
    {
        Jugar();
        ArmaActiva armaActiva = Jugador.armaActiva;
        SpriteRenderer spriteArma = Jugador.GetComponentsInChildren<SpriteRenderer>().First(s => s.name == "Arma");
        Assert.Equal("Pistola", armaActiva.GetArmaActual().detallesArma.nombreArma);

        Input.GirarRueda(1f);
        Frames(1);
        Assert.Equal("Rifle", armaActiva.GetArmaActual().detallesArma.nombreArma);
        Input.GirarRueda(1f);
        Frames(1);
        Assert.Equal("Pistola", armaActiva.GetArmaActual().detallesArma.nombreArma);
        Input.GirarRueda(-1f);
        Frames(1);
        Assert.Equal("Rifle", armaActiva.GetArmaActual().detallesArma.nombreArma);
        Tecla("1");
        Assert.Equal("Pistola", armaActiva.GetArmaActual().detallesArma.nombreArma);
        Tecla("3");
        Assert.Equal("Pistola", armaActiva.GetArmaActual().detallesArma.nombreArma);

        Tecla("2");
        Tecla("minus");
        Assert.Equal(new[] { "Rifle", "Pistola" }, Jugador.listaArmas.Select(a => a.detallesArma.nombreArma));
        Assert.Equal(new[] { 1, 2 }, Jugador.listaArmas.Select(a => a.listaPosicionArma));
        Assert.Equal("Rifle", armaActiva.GetArmaActual().detallesArma.nombreArma);
        Assert.Equal("Rifle", spriteArma.sprite.name);
        Assert.Equal(4, spriteArma.GetComponent<PolygonCollider2D>().points.Length);
        // Index 0 of GetComponentsInChildren is the sprite object itself, so index 1 is its first
        // child, the fire point.
        Assert.Equal(armaActiva.GetArmaActual().detallesArma.posicionDisparoArma, spriteArma.transform.GetComponentsInChildren<Transform>()[1].localPosition);
    }

    /// <summary>
    /// The HUD shows the slot and name. The pistol shows an infinite-ammo text and 8 round icons,
    /// the rifle "30 / 30" and 6 icons. Six shots empty the icons and bring up the reload prompt,
    /// which is blank again 15 frames later. The reload bar grows red and ends at full scale in
    /// green, with the icons back.
    /// </summary>
    [Fact]
    public void Job13_WeaponHud()
    {
        Jugar();
        Apuntar(new Vector2(1f, 0f));
        Assert.Equal("(1)PISTOLA", Texto("TextoNombreArma").text);
        Assert.Equal("MUNICION INFINITA", Texto("MunicionRestanteTexto").text);
        Assert.Equal(8, Object.FindObjectsOfType<Transform>().Count(t => t.name == "IconoMunicion(Clone)"));

        Tecla("2");
        Frames(1);
        Assert.Equal("(2)RIFLE", Texto("TextoNombreArma").text);
        Assert.Equal("30 / 30", Texto("MunicionRestanteTexto").text);
        Assert.Equal(6, Object.FindObjectsOfType<Transform>().Count(t => t.name == "IconoMunicion(Clone)"));

        Disparar(6);
        // Six shots leave 24 in the reserve count and nothing loaded, hence no icons.
        Assert.Equal("24 / 30", Texto("MunicionRestanteTexto").text);
        Assert.Equal(0, Object.FindObjectsOfType<Transform>().Count(t => t.name == "IconoMunicion(Clone)"));
        Assert.Equal("ILLO RECARGA", Texto("TextoRecargar").text);
        Frames(15);
        Assert.Equal("", Texto("TextoRecargar").text);

        Tecla("r");
        Frames(20);
        Transform barra = Object.FindObjectsOfType<Transform>().First(t => t.name == "BarraRecarga");
        float ancho = barra.localScale.x;
        Frames(20);
        Assert.True(barra.localScale.x > ancho && ancho > 0f);
        Assert.Equal(Color.red, Object.FindObjectsOfType<UnityEngine.UI.Image>().First(i => i.name == "ImagenBarra").color);
        Frames(40);
        Assert.Equal(1f, barra.localScale.x);
        Assert.Equal(Color.green, Object.FindObjectsOfType<UnityEngine.UI.Image>().First(i => i.name == "ImagenBarra").color);
        Assert.Equal(6, Object.FindObjectsOfType<Transform>().Count(t => t.name == "IconoMunicion(Clone)"));
    }

    /// <summary>
    /// Five hearts at full life. 30 damage leaves 70 %, and one heart per started 20 % gives 4.
    /// After 60 frames, past the 1 s immunity, 45 more leave 25 %, which gives 2.
    /// </summary>
    [Fact]
    public void Job14_HeartsHud()
    {
        Jugar();
        int Corazones() => Object.FindObjectsOfType<Transform>().Count(t => t.name == "Corazon(Clone)");
        Assert.Equal(5, Corazones());
        Jugador.vida.RecibirDano(30);
        Frames(1);
        Assert.Equal(4, Corazones());
        Frames(60);
        Jugador.vida.RecibirDano(45);
        Frames(1);
        Assert.Equal(2, Corazones());
    }

    /// <summary>
    /// An enemy spawned on the player hurts it by contact twice within 75 frames, 90 and then 80.
    /// The hits are at least 50 frames apart because of the immunity after a hit.
    /// </summary>
    [Fact]
    public void Job15_ContactDamage()
    {
        Jugar();
        System.Collections.Generic.List<(int frame, int vida)> golpes = new System.Collections.Generic.List<(int, int)>();
        Jugador.eventoVida.EnVidaCambia += (e, args) => golpes.Add((Motor.frame, args.cantidadVida));
        Tecla("t");
        // T with no aim set spawns the enemy right on the player's position.
        Assert.Equal(Jugador.transform.position, Enemigos.Single().transform.position);
        Frames(75);
        Assert.Equal(new[] { 90, 80 }, golpes.Select(g => g.vida));
        Assert.True(golpes[1].frame - golpes[0].frame >= 50);
    }

    /// <summary>
    /// Well inside a wall cell: a path may graze a wall's corner, not cross it.
    /// </summary>
    private static bool EnMuro(Sala sala, Vector3 posicion)
    {
        Vector3Int celda = sala.salaInstanciada.grid.WorldToCell(posicion);
        // The offset is measured from the cell's origin, so only positions between 0.2 and 0.8 on
        // both axes count as inside.
        Vector3 dentro = posicion - sala.salaInstanciada.grid.CellToWorld(celda);
        return sala.salaInstanciada.decoration1Tilemap.GetTile(celda) != null && dentro.x > 0.2f && dentro.x < 0.8f && dentro.y > 0.2f && dentro.y < 0.8f;
    }

    /// <summary>
    /// Entering "sala" locks its doors and starts the attack state. No more than 2 enemies are ever
    /// alive at once. Each dies at exactly 20 damage, 2 or 3 die in all, and the doors unlock about
    /// a second after the room is clean.
    /// </summary>
    [Fact]
    public void Job16_EnemyWaves()
    {
        Jugar();
        EntrarEn("pasillo1");
        EntrarEn("sala");
        Sala sala = Salas["sala"];
        Puerta[] puertas = sala.salaInstanciada.GetComponentsInChildren<Puerta>();
        Assert.All(puertas, p => Assert.True(p.GetComponentsInChildren<BoxCollider2D>()[1].enabled));
        Assert.Equal(GameState.atacandoEnemigos, GameManager.Instance.gameState);

        // Nunca más enemigos a la vez que el tope (2)
        Hasta(() => Enemigos.Length == 2, 300);
        for (int i = 0; i < 150; i++)
        {
            Frames(1);
            Assert.True(Enemigos.Length <= 2);
        }

        // Cada uno con la vida de su nivel (20), y al morir todos se desbloquean las puertas tras 1 s
        int muertos = 0;
        // The loop kills whatever enemies are alive, then waits a frame for the next spawn, until
        // the room counts as clean.
        while (!sala.estaLimpiaDeEnemigos)
        {
            foreach (Enemigo enemigo in Enemigos)
            {
                enemigo.GetComponent<Vida>().RecibirDano(19);
                Frames(1);
                // Unity's == reports a destroyed object as null, so these two asserts tell alive
                // from removed.
                Assert.True(enemigo != null);
                enemigo.GetComponent<Vida>().RecibirDano(1);
                Frames(1);
                Assert.True(enemigo == null);
                muertos++;
            }
            Frames(1);
        }
        Assert.InRange(muertos, 2, 3);
        Assert.Equal(GameState.bossStage, GameManager.Instance.gameState);
        Assert.All(puertas, p => Assert.True(p.GetComponentsInChildren<BoxCollider2D>()[1].enabled));
        // Still locked right after the last kill, unlocked 52 frames later.
        Frames(52);
        Assert.All(puertas, p => Assert.False(p.GetComponentsInChildren<BoxCollider2D>()[1].enabled));
    }

    /// <summary>
    /// The player stands 3 units past the wall from the first enemy. The enemy must reach within 1
    /// unit in 600 frames without ever being deep inside a wall cell. Once it has moved, its
    /// right-aim flag must match whether the player is to its right. Walking back to the entrance
    /// leaves it idle.
    /// </summary>
    [Fact]
    public void Job17_EnemyChase()
    {
        Jugar();
        EntrarEn("pasillo1");
        EntrarEn("sala");
        Sala sala = Salas["sala"];
        Hasta(() => Enemigos.Length > 0, 300);
        Enemigo enemigo = Enemigos[0];
        // El personaje se pone al otro lado del muro
        float xMuro = sala.limiteInferior.x + 7.5f;
        CaminarHasta(new Vector3(enemigo.transform.position.x < xMuro ? xMuro + 3f : xMuro - 3f, sala.limiteInferior.y + 5.5f, 0f));
        bool seMovio = false;
        Hasta(() =>
        {
            Assert.False(EnMuro(sala, enemigo.transform.position));
            seMovio |= enemigo.animator.GetBool(Settings.isMoving);
            // Before the first moving frame the aim check is waived by "|| !seMovio".
            Assert.Equal(enemigo.transform.position.x < Jugador.transform.position.x, enemigo.animator.GetBool(Settings.aimRight) || !seMovio);
            return Vector3.Distance(enemigo.transform.position, Jugador.transform.position) < 1f;
        }, 600);
        Assert.True(seMovio);

        // Fuera de su alcance, idle
        CaminarHasta(Centro(Salas["pasillo1"]));
        CaminarHasta(Centro(Salas["entrada"]));
        Frames(5);
        Assert.True(enemigo.animator.GetBool(Settings.isIdle));
        Assert.False(enemigo.animator.GetBool(Settings.isMoving));
    }

    /// <summary>
    /// The entrance door opens when the player reaches the corridor. Entering "sala" closes every
    /// door and turns off the colliders. After clearing and 55 frames, only the door the player
    /// came in by is open again. Each door's collider is on exactly when the door is shut, and
    /// reaching pasillo2 opens its door too.
    /// </summary>
    [Fact]
    public void Job18_Doors()
    {
        Jugar();
        Sala entrada = Salas["entrada"];
        Puerta puerta = entrada.salaInstanciada.GetComponentsInChildren<Puerta>().Single();
        Animator animator = puerta.GetComponent<Animator>();
        Assert.False(animator.GetBool(Settings.open));
        EntrarEn("pasillo1");
        Assert.True(animator.GetBool(Settings.open));

        EntrarEn("sala");
        Puerta[] puertas = Salas["sala"].salaInstanciada.GetComponentsInChildren<Puerta>();
        Assert.All(puertas, p => Assert.False(p.GetComponent<Animator>().GetBool(Settings.open)));
        Assert.All(puertas, p => Assert.False(p.GetComponent<BoxCollider2D>().enabled));
        LimpiarSala("sala");
        Frames(55);
        // La puerta por la que entró vuelve a abrirse; las otras se abren al llegar a ellas
        Assert.Single(puertas, p => p.GetComponent<Animator>().GetBool(Settings.open));
        Assert.All(puertas, p => Assert.True(p.GetComponent<BoxCollider2D>().enabled != p.GetComponent<Animator>().GetBool(Settings.open)));
        EntrarEn("pasillo2");
        Assert.Equal(2, puertas.Count(p => p.GetComponent<Animator>().GetBool(Settings.open)));
    }

    /// <summary>
    /// After the first 3 frames the entrance's ground is fading in, with an alpha between 0.05 and
    /// 0.2 on a material shared with the front tilemap. It rises over the next frames and has
    /// become litMaterial by 35 frames. pasillo1 stays unlit on the dimmed material at alpha 0
    /// until the player enters, and then it lights up the same way.
    /// </summary>
    [Fact]
    public void Job19_Lighting()
    {
        Empezar();
        Program.Pulsar("PlayGame");
        Frames(3);
        UnityEngine.Tilemaps.TilemapRenderer suelo = Salas["entrada"].salaInstanciada.groundTilemap.GetComponent<UnityEngine.Tilemaps.TilemapRenderer>();
        SpriteRenderer puerta = Salas["entrada"].salaInstanciada.GetComponentsInChildren<Puerta>().Single().GetComponent<SpriteRenderer>();
        float alpha = suelo.material.GetFloat("Alpha_Slider");
        Assert.InRange(alpha, 0.05f, 0.2f);
        Assert.Same(suelo.material, Salas["entrada"].salaInstanciada.frontTilemap.GetComponent<UnityEngine.Tilemaps.TilemapRenderer>().material);
        Frames(5);
        Assert.True(suelo.material.GetFloat("Alpha_Slider") > alpha);
        Assert.True(puerta.material.GetFloat("Alpha_Slider") > 0.05f);
        Frames(30);
        Assert.Same(Anfitrion.recursos.litMaterial, suelo.material);
        Assert.Same(Anfitrion.recursos.litMaterial, puerta.material);
        Assert.True(Salas["entrada"].estaIluminada);
        Assert.False(Salas["pasillo1"].estaIluminada);
        Assert.Equal(0f, Anfitrion.recursos.materialAtenuado.GetFloat("Alpha_Slider"));
        Assert.Same(Anfitrion.recursos.materialAtenuado, Salas["pasillo1"].salaInstanciada.groundTilemap.GetComponent<UnityEngine.Tilemaps.TilemapRenderer>().material);

        Hasta(() => Mensaje().StartsWith("NIVEL"));
        Hasta(() => Mensaje() == "");
        Frames(1);
        EntrarEn("pasillo1");
        Assert.True(Salas["pasillo1"].estaIluminada);
        Frames(30);
        Assert.Same(Anfitrion.recursos.litMaterial, Salas["pasillo1"].salaInstanciada.groundTilemap.GetComponent<UnityEngine.Tilemaps.TilemapRenderer>().material);
    }

    /// <summary>
    /// After moving up and letting things settle for 25 frames, the cursor target sits on the
    /// mouse's world point. The camera target is halfway between player and cursor. The minimap
    /// icon, with the character's sprite, and the minimap camera, at z 0, follow the player. The
    /// screen cursor follows the mouse, and the system cursor is hidden.
    /// </summary>
    [Fact]
    public void Job20_CameraMinimapCursor()
    {
        Jugar();
        Apuntar(new Vector2(1f, -1f));
        Sostener("w");
        Frames(10);
        Soltar("w");
        Frames(25);
        Transform Objeto(string nombre) => Object.FindObjectsOfType<Transform>().First(t => t.name == nombre);
        Vector3 jugador = Jugador.transform.position;
        Vector3 cursor = Objeto("CursorTarget").position;
        Cerca(HelperUtilities.GetPosicionMouseWorld(), cursor);
        Cerca((jugador + cursor) / 2f, Objeto("CinemachineTarget").position);
        Cerca(jugador, Objeto("PersonajeMiniMap").position);
        Assert.Equal("IconoMiniMapa_Zoe", Objeto("PersonajeMiniMap").GetComponent<SpriteRenderer>().sprite.name);
        Cerca(new Vector3(jugador.x, jugador.y, 0f), Objeto("CamaraMiniMap").position);
        Cerca(Input.mousePosition, Objeto("ScreenCursor").position);
        Assert.False(Cursor.visible);
    }

    /// <summary>
    /// T spawns an enemy at the aimed point, for example the start (7, 5) plus (5, 3) gives (12,
    /// 8). A second T adds another, and entering pasillo1 removes all test enemies.
    /// </summary>
    [Fact]
    public void Job21_TestSpawn()
    {
        Jugar();
        Apuntar(new Vector2(5f, 3f));
        Tecla("t");
        Assert.Equal(new Vector3(12f, 8f, 0f), Enemigos.Single().transform.position);
        Apuntar(new Vector2(-2f, -1f));
        Tecla("t");
        Assert.Equal(2, Enemigos.Length);
        Assert.Contains(Enemigos, e => e.transform.position == new Vector3(3f, 3f, 0f));
        EntrarEn("pasillo1");
        Assert.Empty(Enemigos);
    }

    /// <summary>
    /// Runs OnValidate by hand on objects outside any scene. A component missing a reference
    /// reports the field and its object's name. An enemy asset with five broken fields reports
    /// exactly one line per field, each naming the asset. The real skeleton asset reports nothing.
    /// </summary>
    [Fact]
    public void Job22_AssetChecks()
    {
        // Componentes de prefabs, fuera de toda escena, como los valida el editor
        Motor.Reiniciar(1);
        MiniMap miniMap = new GameObject("MiniMapSinIcono").AddComponent<MiniMap>();
        Assert.Contains("personajeMiniMap", Salida(() => Motor.EnviarMensaje(miniMap, "OnValidate")));
        Puerta puerta = new GameObject("PuertaSinCollider").AddComponent<Puerta>();
        Assert.Contains("doorCollider", Salida(() => Motor.EnviarMensaje(puerta, "OnValidate")));
        Assert.Contains("PuertaSinCollider", Salida(() => Motor.EnviarMensaje(puerta, "OnValidate")));

        Empezar();
        DetallesEnemigoSO enemigo = ScriptableObject.CreateInstance<DetallesEnemigoSO>();
        enemigo.name = "DetallesEnemigo_Roto";
        enemigo.nombreEnemigo = "";
        enemigo.distanciaAggro = 0f;
        enemigo.arrayDetallesVidaEnemigo = new DetallesVidaEemigo[0];
        // With immunity after a hit turned on, the immunity time is one of the five fields
        // reported.
        enemigo.esInmuneDespuesGolpe = true;
        // RemoveEmptyEntries drops the empty piece after the last newline, so only real message
        // lines are counted.
        string[] lineas = Salida(() => Motor.EnviarMensaje(enemigo, "OnValidate")).Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(5, lineas.Length);
        foreach (string campo in new[] { "nombreEnemigo", "prefabEnemigo", "distanciaAggro", "arrayDetallesVidaEnemigo", "tiempoDeInmunidad" })
        {
            Assert.Contains(lineas, l => l.Contains(campo) && l.Contains("DetallesEnemigo_Roto"));
        }
        Assert.Equal("", Salida(() => Motor.EnviarMensaje(Anfitrion.esqueleto, "OnValidate")));
    }
}
