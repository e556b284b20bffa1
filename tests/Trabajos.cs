// One short test for each job of the game (JOBS.md), played through the example's scenes.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Juego;

public class Trabajos
{
    [Fact]
    public void Job01_MainMenu()
    {
        Empezar();
        Assert.Equal(new[] { "MainMenuScene", "SeleccionPersonajeScene" }, Escenas);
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

        Empezar();
        Program.Pulsar("QuitGame");
        Assert.True(Application.haSalido);
    }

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
        Frames(60);
        Assert.Equal("Hugo", actual.detallesPersonaje.nombrePersinaje);
        Assert.Equal(-4f, fila.localPosition.x);

        Program.Pulsar("PersonajeAnterior");
        Program.Pulsar("PersonajeAnterior");
        Frames(60);
        Assert.Equal("Zoe", actual.detallesPersonaje.nombrePersinaje);
        Assert.Equal(0f, fila.localPosition.x);

        Program.Pulsar("SiguientePersonaje");
        Object.FindObjectsOfType<TMP_InputField>().First().text = "ana";
        Program.Pulsar("ActualizarNombrePersonaje");
        Assert.Equal("ANA", actual.nombrePersonaje);
        Program.Pulsar("PlayGame");
        Frames(2);
        Assert.Equal("Hugo", Jugador.detallesPersonaje.nombrePersinaje);
        Assert.Equal("Hugo(Clone)", Jugador.name);
    }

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
            Assert.All(Salas.Values.Where(otra => otra != sala), otra => Assert.False(
                sala.limiteInferior.x <= otra.limiteSuperior.x && otra.limiteInferior.x <= sala.limiteSuperior.x
                && sala.limiteInferior.y <= otra.limiteSuperior.y && otra.limiteInferior.y <= sala.limiteSuperior.y));
            if (sala.idSalaPadre != "")
            {
                // La puerta del padre y la del hijo quedan conectadas, una junto a la otra
                Sala padre = Salas[sala.idSalaPadre];
                Doorway puertaHijo = sala.listaPuertas.Single(h => h.isConnected && padre.listaPuertas.Any(p => p.isConnected && Vector3.Distance(Mundo(padre, p), Mundo(sala, h)) < 1.1f));
                bool ejeNS = puertaHijo.orientation == Orientation.north || puertaHijo.orientation == Orientation.south;
                if (sala.id.StartsWith("pasillo"))
                {
                    Assert.Equal(ejeNS, sala.tipoNodoSala.esPasilloNS);
                    Assert.Equal(!ejeNS, sala.tipoNodoSala.esPasilloEW);
                }
            }
        }
    }

    [Fact]
    public void Job04_LevelFlow()
    {
        Empezar();
        Program.Pulsar("PlayGame");
        Frames(3);
        Assert.Equal("NIVEL 1\n\nLA CRIPTA", Mensaje());
        Assert.Equal(1f, Object.FindObjectsOfType<CanvasGroup>().Single().alpha);
        Assert.Equal(new Vector3(7f, 5f, 0f), Jugador.transform.position);

        Hasta(() => Mensaje() == "");
        EntrarEn("pasillo1");
        EntrarEn("sala");
        LimpiarSala("sala");
        Hasta(() => Mensaje().StartsWith("¡CONGRATULACIONES"));
        Assert.Equal(GameState.bossStage, GameManager.Instance.gameState);
        Assert.Contains("TIPO GRANDE", Mensaje());
        Assert.All(Salas["boss"].salaInstanciada.GetComponentsInChildren<Puerta>(), p => Assert.True(p.GetComponent<BoxCollider2D>().enabled));

        EntrarEn("pasillo2");
        EntrarEn("boss");
        LimpiarSala("boss");
        Hasta(() => Mensaje().Contains("HAS PASADO DE NIVEL"));
        Hasta(() => Mensaje().Contains("APUCHARRALE AL ENTER"));
        Frames(300);
        Tecla("return");
        Hasta(() => Mensaje().StartsWith("NIVEL"));
        Assert.Equal("NIVEL 2\n\nLAS CATACUMBAS", Mensaje());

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
        Assert.Equal(1f, Time.timeScale);
    }
}
