// The rules that the jobs rest on, with related cases grouped, played through the game's own
// objects in the example's scenes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Juego;

public class Reglas
{
    /// <summary>
    /// Plays the corridor rule through GetPlantillaSalaAleatoriaCoherenteConElPadre. A corridor
    /// node must get a template matching the parent doorway's axis: north gives north-south, west
    /// gives east-west. Orientation.none must give null. An ordinary room must keep its own node
    /// type. A second case shows that a graph with no entrance node makes GenerarDungeon return
    /// false, write a message and place no rooms.
    /// </summary>
    [Fact]
    public void Mazmorra_PasilloSegunEjeDeLaPuertaYSinEntradaFalla()
    {
        Jugar();
        // Looks up each placed room id in the first graph of the first level and keeps the first
        // corridor node; First throws if the generated dungeon has no corridor, so the scene must
        // contain at least one.
        NodoSalaSO pasillo = Salas.Keys.Select(id => Anfitrion.niveles[0].listaGraficoNodoSala[0].GetNodoSala(id)).First(n => n.tipoNodoSala.esPasillo);
        NodoSalaSO sala = Anfitrion.niveles[0].listaGraficoNodoSala[0].GetNodoSala("sala");
        // The parent doorway faces north, so only a north-south corridor template fits.
        Assert.True(DungeonBuilder.Instance.GetPlantillaSalaAleatoriaCoherenteConElPadre(pasillo, new Doorway() { orientation = Orientation.north }).tipoNodoSala.esPasilloNS);
        Assert.True(DungeonBuilder.Instance.GetPlantillaSalaAleatoriaCoherenteConElPadre(pasillo, new Doorway() { orientation = Orientation.west }).tipoNodoSala.esPasilloEW);
        // A doorway with no orientation has no axis, and the call must return null rather than
        // pick a template.
        Assert.Null(DungeonBuilder.Instance.GetPlantillaSalaAleatoriaCoherenteConElPadre(pasillo, new Doorway() { orientation = Orientation.none }));
        // Assert.Same checks the very same type object, so a non-corridor node is not swapped for
        // another kind of room.
        Assert.Same(sala.tipoNodoSala, DungeonBuilder.Instance.GetPlantillaSalaAleatoriaCoherenteConElPadre(sala, new Doorway() { orientation = Orientation.north }).tipoNodoSala);

        // Un grafo sin nodo de entrada no construye nada
        GraficoNodoSalaSO grafo = ScriptableObject.CreateInstance<GraficoNodoSalaSO>();
        // The only node is the ordinary room, so the graph holds no entrance node.
        grafo.listaNodosSala.Add(sala);
        Motor.CargarAsset(grafo);
        NivelDungeonSO nivel = ScriptableObject.CreateInstance<NivelDungeonSO>();
        // Reusing the first level's templates means the graph is the only thing that differs from
        // a level that builds.
        nivel.listaPlantillasSala = Anfitrion.niveles[0].listaPlantillasSala;
        nivel.listaGraficoNodoSala = new List<GraficoNodoSalaSO>() { grafo };
        // Starts true so that the later assert proves GenerarDungeon actually returned false.
        bool creada = true;
        // Salida captures the text written while the lambda runs; the missing-entrance message
        // must be in it.
        Assert.Contains("No hay NODO DE ENTRADA", Salida(() => creada = DungeonBuilder.Instance.GenerarDungeon(nivel)));
        Assert.False(creada);
        // No room is left in Salas after the failed build.
        Assert.Empty(Salas);
    }

    /// <summary>
    /// Draws 4000 times from a table with ratios 3, 0 and 1 for the first level. With weights 3:0:1
    /// the skeleton should come up about 3/4 × 4000 = 3000 times, the zero-ratio entry never, and
    /// every draw must be one of the two weighted objects. The table's level is then changed, and
    /// after that the test expects nothing to be drawn.
    /// </summary>
    [Fact]
    public void SeleccionPonderada_SegunRatiosYNadaSinEntradaDelNivel()
    {
        Jugar();
        DetallesEnemigoSO otro = ScriptableObject.CreateInstance<DetallesEnemigoSO>();
        DetallesEnemigoSO nunca = ScriptableObject.CreateInstance<DetallesEnemigoSO>();
        List<ObjetosSpawneablesPorNivel<DetallesEnemigoSO>> lista = new List<ObjetosSpawneablesPorNivel<DetallesEnemigoSO>>()
        {
            new ObjetosSpawneablesPorNivel<DetallesEnemigoSO>()
            {
                nivelDungeon = Anfitrion.niveles[0],
                listaRatioObjetosSpawneables = new List<RatioObjetosSpawneables<DetallesEnemigoSO>>()
                {
                    new RatioObjetosSpawneables<DetallesEnemigoSO>() { objetoDungeon = Anfitrion.esqueleto, ratio = 3 },
                    new RatioObjetosSpawneables<DetallesEnemigoSO>() { objetoDungeon = nunca, ratio = 0 },
                    new RatioObjetosSpawneables<DetallesEnemigoSO>() { objetoDungeon = otro, ratio = 1 },
                }
            }
        };
        ObjetosSpawneablesAleatorios<DetallesEnemigoSO> aleatorio = new ObjetosSpawneablesAleatorios<DetallesEnemigoSO>(lista);
        DetallesEnemigoSO[] elegidos = Enumerable.Range(0, 4000).Select(i => aleatorio.GetObjeto()).ToArray();
        // 3000 expected picks, with a tolerance of ±150 for randomness.
        Assert.InRange(elegidos.Count(e => e == Anfitrion.esqueleto), 2850, 3150);
        Assert.DoesNotContain(nunca, elegidos);
        // All 4000 draws are either the skeleton or otro, so GetObjeto never returned null or the
        // ratio-0 entry while the level matched.
        Assert.Equal(4000, elegidos.Count(e => e == Anfitrion.esqueleto || e == otro));

        // The entry is changed after aleatorio was built; the test expects GetObjeto to return
        // null from then on.
        lista[0].nivelDungeon = Anfitrion.niveles[1];
        Assert.Null(aleatorio.GetObjeto());
    }

    /// <summary>
    /// Sets every spawn parameter to 3–4 enemies in total and 1–2 at a time, then kills the room's
    /// enemies one by one. A moment with zero enemies alive between spawns must not mark the room
    /// clean. Only the third kill may mark it, for example i = 0 → still attacking, i = 2 → clean
    /// and bossStage. No enemy may appear after that.
    /// </summary>
    [Fact]
    public void Oleadas_UnaPausaEntreOleadasNoLimpiaLaSala()
    {
        Jugar();
        // Covers every spawn parameter of every template of the first level, so "sala" gets these
        // limits whichever template it was built from.
        foreach (ParametrosSpawnEnemigosSala parametros in Anfitrion.niveles[0].listaPlantillasSala.SelectMany(p => p.listaParametrosSpawnEnemigosSalas))
        {
            parametros.minTotalEnemigosASpawnear = 3;
            parametros.maxTotalEnemigosASpawnear = 4;
            parametros.minEnemigosActuales = 1;
            parametros.maxEnemigosActuales = 2;
        }
        // The room is entered from its corridor, the way a player reaches it.
        EntrarEn("pasillo1");
        EntrarEn("sala");
        Sala sala = Salas["sala"];
        for (int i = 0; i < 3; i++)
        {
            Hasta(() => Enemigos.Length == 1, 300);
            // Thirty more frames show that a second enemy does not join while one is alive.
            Frames(30);
            Assert.Single(Enemigos);
            Assert.False(sala.estaLimpiaDeEnemigos);
            // A 100-point hit is far more than an enemy's life, so each call kills outright.
            Enemigos[0].GetComponent<Vida>().RecibirDano(100);
            // Two frames give the game time to remove the enemy and update the room's state before
            // the asserts.
            Frames(2);
            Assert.Equal(i == 2, sala.estaLimpiaDeEnemigos);
            Assert.Equal(i == 2 ? GameState.bossStage : GameState.atacandoEnemigos, GameManager.Instance.gameState);
        }
        // A hundred frames after the room is clean, no further enemy may spawn.
        Frames(100);
        Assert.Empty(Enemigos);
    }

    /// <summary>
    /// Starts a game, aims right and presses 2 to switch to the rifle. It waits 10 frames for the
    /// switch, then hands back the rifle and, through recargar, the player's reload event that the
    /// tests fire directly.
    /// </summary>
    private static Arma Rifle(out RecargarArmaEvent recargar)
    {
        Jugar();
        Apuntar(new Vector2(1f, 0f));
        Tecla("2");
        Frames(10);
        recargar = Jugador.recargarArmaEvent;
        return Jugador.armaActiva.GetArmaActual();
    }

    [Fact]
    public void Recarga_TopeDeReservaCargadorParcialYMunicionInfinita()
    {
        Arma rifle = Rifle(out RecargarArmaEvent recargar);
        // With 28 in reserve and 2 in the magazine, the reload must end at the reserve cap of 30
        // and a full magazine of 6, whatever amount the event call passes.
        rifle.municionRestanteArma = 28;
        rifle.municionRestanteEnCargador = 2;
        recargar.LlamarRecargaArmaEvent(rifle, 25);
        // Eighty frames cover a full reload; Job11 shows a reload still running at 70 frames and
        // done by 80.
        Frames(80);
        Assert.Equal(30, rifle.municionRestanteArma);
        Assert.Equal(6, rifle.municionRestanteEnCargador);

        // Con menos de un cargador en la reserva, R no recarga; al vaciarse el cargador se recarga lo que queda
        rifle.municionRestanteArma = 4;
        rifle.municionRestanteEnCargador = 1;
        Tecla("r");
        Assert.False(rifle.isArmaRecargando);
        Tecla("mouse0");
        // Ten frames between clicks get past the rifle's fire cooldown.
        Frames(10);
        Tecla("mouse0");
        Frames(80);
        Assert.Equal(3, rifle.municionRestanteArma);
        Assert.Equal(3, rifle.municionRestanteEnCargador);

        // Un arma de munición infinita siempre llena el cargador
        Tecla("1");
        Arma pistola = Jugador.armaActiva.GetArmaActual();
        pistola.municionRestanteArma = 2;
        pistola.municionRestanteEnCargador = 0;
        Tecla("r");
        Frames(60);
        Assert.Equal(8, pistola.municionRestanteEnCargador);
    }

    /// <summary>
    /// Counts shots through the fired event. It checks the rifle's cadence, the empty-magazine
    /// click that requests a reload and fires nothing, and a 0.3 s charge time that restarts when
    /// the button is let go early.
    /// </summary>
    [Fact]
    public void Disparo_CargaEnfriamientoYCargadorVacio()
    {
        Arma rifle = Rifle(out RecargarArmaEvent recargar);
        int balas = 0;
        // Every bullet fired raises this event once, so balas is the shot count.
        Jugador.armaDisparadaEvent.EnArmaDisparada += (e, args) => balas++;

        // Cadencia 0.1 s: un disparo cada 5 frames como mucho
        Input.PulsarTecla(KeyCode.Mouse0);
        // Held for 23 frames at one shot per 5 frames, shots fall on frames 0, 5, 10, 15 and 20:
        // five in all.
        Frames(23);
        Input.SoltarTecla(KeyCode.Mouse0);
        Frames(2);
        Assert.Equal(5, balas);

        // Con el cargador vacío no dispara y pide la recarga
        int peticiones = 0;
        recargar.EnRcargaArma += (e, args) => peticiones++;
        Frames(10);
        Tecla("mouse0");
        Frames(10);
        Assert.Equal(0, rifle.municionRestanteEnCargador);
        Tecla("mouse0");
        Frames(2);
        Assert.Equal(6, balas);
        Assert.Equal(1, peticiones);
        // Lets the requested reload finish before the charge-time case.
        Frames(80);

        // Tiempo de carga 0.3 s: hay que mantener el botón; soltarlo vuelve a empezar
        rifle.detallesArma.tiempoCargaArma = 0.3f;
        Input.PulsarTecla(KeyCode.Mouse0);
        Frames(10);
        Input.SoltarTecla(KeyCode.Mouse0);
        Frames(1);
        Input.PulsarTecla(KeyCode.Mouse0);
        Frames(14);
        Assert.Equal(6, balas);
        Frames(4);
        Input.SoltarTecla(KeyCode.Mouse0);
        Frames(2);
        Assert.Equal(7, balas);
    }

    /// <summary>
    /// Each pair sits just inside or on the edge of a sector. Right covers (-45, 22), UpRight [22,
    /// 67], Up (67, 112], UpLeft (112, 158], Left (158, 180] together with [-180, -135], and Down
    /// (-135, -45].
    /// </summary>
    [Fact]
    public void DireccionAim_LimitesDeCadaSector()
    {
        (float grados, DireccionAim direccion)[] casos =
        {
            (0f, DireccionAim.Right), (21.9f, DireccionAim.Right), (22f, DireccionAim.UpRight), (67f, DireccionAim.UpRight),
            (67.1f, DireccionAim.Up), (112f, DireccionAim.Up), (112.1f, DireccionAim.UpLeft), (158f, DireccionAim.UpLeft),
            (158.1f, DireccionAim.Left), (180f, DireccionAim.Left), (-180f, DireccionAim.Left), (-135f, DireccionAim.Left),
            (-134.9f, DireccionAim.Down), (-45f, DireccionAim.Down), (-44.9f, DireccionAim.Right),
        };
        foreach ((float grados, DireccionAim direccion) in casos)
        {
            Assert.Equal(direccion, HelperUtilities.GetDireccionAim(grados));
        }
        // The vector (-1, 1) lies at 135°, checked to 3 decimal places.
        Assert.Equal(135f, HelperUtilities.GetAnguloDeVector(new Vector3(-1f, 1f, 0f)), 3);
        // cos 240° = -0.5, so the direction's x must be -0.5.
        Assert.Equal(-0.5f, HelperUtilities.GetVectorDireccionDeAngulo(240f).x, 3);
    }

    /// <summary>
    /// Runs AEstrella.ConstruirRuta in "sala". The route must go around the wall in column 7, step
    /// only to neighbouring cells, and favour the cheaper column 5. It must return null for a wall
    /// target, an out-of-room target and a target cut off by a blocked row.
    /// </summary>
    [Fact]
    public void AEstrella_RodeaLosMurosPrefiereLaRutaYSinCaminoNada()
    {
        Jugar();
        Sala sala = Salas["sala"];
        // Celda builds grid cells, CeldaDe maps the route's world positions back to cells, and
        // EsMuro treats any tile on decoration1Tilemap as wall.
        Vector3Int Celda(int x, int y) => new Vector3Int(x, y, 0);
        Vector3Int CeldaDe(Vector3 p) => sala.salaInstanciada.grid.WorldToCell(p);
        bool EsMuro(Vector3Int c) => sala.salaInstanciada.decoration1Tilemap.GetTile(c) != null;

        // De un lado del muro (x = 7, y de 3 a 8) al otro
        List<Vector3Int> ruta = AEstrella.ConstruirRuta(sala, Celda(4, 5), Celda(10, 5)).Select(CeldaDe).ToList();
        // The start cell is not part of the returned route, which begins at the first step.
        Assert.NotEqual(Celda(4, 5), ruta.First());
        Assert.Equal(Celda(10, 5), ruta.Last());
        Assert.DoesNotContain(ruta, EsMuro);
        // Each pair of consecutive cells differs by at most one on each axis, diagonals included,
        // so the route never jumps.
        Assert.All(ruta.Zip(ruta.Skip(1)), par => Assert.True(Mathf.Abs(par.First.x - par.Second.x) <= 1 && Mathf.Abs(par.First.y - par.Second.y) <= 1));
        // The wall spans y 3 to 8, so going around it needs a cell at y ≤ 2 or y ≥ 9.
        Assert.Contains(ruta, c => c.y <= 2 || c.y >= 9);

        // La ruta predilecta (x = 5) cuesta menos que ir recto por x = 4
        List<Vector3Int> porLaRuta = AEstrella.ConstruirRuta(sala, Celda(4, 2), Celda(4, 9)).Select(CeldaDe).ToList();
        // From (4, 2) to (4, 9) the cheaper path bends through column 5.
        Assert.Contains(Celda(5, 5), porLaRuta);

        // Sin camino: destino en un muro, fuera de la sala o encerrado
        Assert.Null(AEstrella.ConstruirRuta(sala, Celda(4, 5), Celda(7, 5)));
        // x = 30 lies outside the room.
        Assert.Null(AEstrella.ConstruirRuta(sala, Celda(4, 5), Celda(30, 5)));
        // Sets the cost to zero for every x in row 10, which is expected to seal off row 11. The
        // array is changed in place for the rest of this test.
        int[,] costes = sala.salaInstanciada.arrayPenalizacionMovimientoAEstrella;
        for (int x = 0; x < costes.GetLength(0); x++)
        {
            costes[x, 10] = 0;
        }
        Assert.Null(AEstrella.ConstruirRuta(sala, Celda(4, 5), Celda(4, 11)));
    }

    /// <summary>
    /// Hearts are one per started 20 % of life. For example 0.8 gives 4, 0.81 gives 5, 0.01 gives 1
    /// and 0 gives none. The player ignores hits for 1 s after a hit, while the skeleton takes
    /// every hit, even in the same frame.
    /// </summary>
    [Fact]
    public void Vida_CorazonesPorCadaVeintePorCientoEInmunidadTrasGolpe()
    {
        Jugar();
        int Corazones() => Object.FindObjectsOfType<Transform>().Count(t => t.name == "Corazon(Clone)");
        foreach ((float porcentaje, int corazones) in new[] { (0.8f, 4), (0.81f, 5), (0.6f, 3), (0.01f, 1), (0f, 0) })
        {
            // Raises the life event directly with a fraction and the matching amount, e.g. 0.81
            // and 81.
            Jugador.eventoVida.LlamadaEventoVidaCambiada(porcentaje, (int)(porcentaje * 100));
            Frames(1);
            Assert.Equal(corazones, Corazones());
        }

        // El personaje es inmune 1 s tras un golpe; el esqueleto no
        List<int> vidas = new List<int>();
        Jugador.eventoVida.EnVidaCambia += (e, args) => vidas.Add(args.cantidadVida);
        Jugador.vida.RecibirDano(10);
        Jugador.vida.RecibirDano(10);
        Frames(48);
        Jugador.vida.RecibirDano(10);
        Frames(4);
        Jugador.vida.RecibirDano(10);
        // Trace: the first hit gives 90. The second in the same frame is ignored, and so is the
        // one 48 frames later, still inside the second of immunity. The hit 52 frames after the
        // first gives 80, and the one right after it is ignored again.
        Assert.Equal(new[] { 90, 80 }, vidas);

        // T spawns a skeleton at the aimed point, away from the player, so contact does not change
        // the player's life.
        Apuntar(new Vector2(5f, 3f));
        Tecla("t");
        Frames(1);
        Vida vidaEsqueleto = Enemigos.Single().GetComponent<Vida>();
        vidaEsqueleto.RecibirDano(5);
        vidaEsqueleto.RecibirDano(5);
        vidaEsqueleto.RecibirDano(5);
        Frames(1);
        Assert.Single(Enemigos);
        // Three hits of 5 leave the skeleton alive, and the fourth, 20 in all, removes it.
        vidaEsqueleto.RecibirDano(5);
        Frames(1);
        Assert.Empty(Enemigos);
    }

    /// <summary>
    /// Escape pauses and then restores the state held before the pause (attacking, not some
    /// default). Death moves the game to juegoPerdido with a single "Cantidad Vida" line in the
    /// output, and Escape cannot pause it from there.
    /// </summary>
    [Fact]
    public void EstadoJuego_LaPausaVuelveAlEstadoPausadoYLaDerrotaEmpiezaUnaVez()
    {
        Jugar();
        EntrarEn("pasillo1");
        EntrarEn("sala");
        Assert.Equal(GameState.atacandoEnemigos, GameManager.Instance.gameState);
        // Tecla changes the state within the same call, since no frames are stepped before the
        // assert.
        Tecla("escape");
        Assert.Equal(GameState.juegoPausado, GameManager.Instance.gameState);
        Tecla("escape");
        Assert.Equal(GameState.atacandoEnemigos, GameManager.Instance.gameState);

        string salida = Salida(() =>
        {
            Jugador.vida.RecibirDano(100);
            Hasta(() => Mensaje().Contains("DALE MUY FUERTE AL INTRO"));
        });
        Assert.Equal(GameState.juegoPerdido, GameManager.Instance.gameState);
        // Exactly one line of the captured output starts with "Cantidad Vida", so the lost
        // sequence ran once.
        Assert.Single(salida.Split('\n'), l => l.StartsWith("Cantidad Vida"));
        // Escape in the lost state must not pause or change the state.
        Tecla("escape");
        Assert.Equal(GameState.juegoPerdido, GameManager.Instance.gameState);
    }
}
