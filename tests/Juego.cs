// Helpers for the tests: each test starts the game as the example does, then plays it through the
// stand-in's input and frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Juego
{
    public static void Empezar(int semilla = 1)
    {
        Anfitrion.Preparar(semilla);
        Frames(2);
    }

    public static void Frames(int numero)
    {
        for (int i = 0; i < numero; i++)
        {
            Motor.Frame();
        }
    }

    /// <summary>
    /// Frames until the condition holds; fails after the given number.
    /// </summary>
    public static void Hasta(Func<bool> condicion, int maximo = 2000)
    {
        for (int i = 0; !condicion(); i++)
        {
            Assert.True(i < maximo, "la condición no se cumplió a tiempo");
            Motor.Frame();
        }
    }

    public static void Tecla(string nombre)
    {
        Input.PulsarTecla(Input.CodigoDeNombre(nombre));
        Motor.Frame();
        Input.SoltarTecla(Input.CodigoDeNombre(nombre));
    }

    public static void Sostener(params string[] nombres)
    {
        foreach (string nombre in nombres)
        {
            Input.PulsarTecla(Input.CodigoDeNombre(nombre));
        }
    }

    public static void Soltar(params string[] nombres)
    {
        foreach (string nombre in nombres)
        {
            Input.SoltarTecla(Input.CodigoDeNombre(nombre));
        }
    }

    /// <summary>
    /// From the menu to MainScene with that name typed, past the level message.
    /// </summary>
    public static void Jugar(int semilla = 1, string nombre = "ana", int nivel = 0)
    {
        Empezar(semilla);
        Object.FindObjectsOfType<TMP_InputField>().First().text = nombre;
        Program.Pulsar("ActualizarNombrePersonaje");
        Program.Pulsar("PlayGame");
        Frames(1);
        Anfitrion.Fijar(GameManager.Instance, "indiceActualListaNivelesDungeon", nivel);
        Hasta(() => Mensaje().StartsWith("NIVEL"));
        Hasta(() => Mensaje() == "");
        Frames(1);
    }

    public static string[] Escenas => SceneManager.EscenasCargadas;

    public static Personaje Jugador => GameManager.Instance.GetPersonaje();

    public static Dictionary<string, Sala> Salas => DungeonBuilder.Instance.diccionarioDungeonBuilder;

    public static string[] Textos => Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => t.text).Where(t => t != "").ToArray();

    public static TextMeshProUGUI Texto(string nombre) => Object.FindObjectsOfType<TextMeshProUGUI>().First(t => t.name == nombre);

    public static string Mensaje() => Texto("MensajeTexto").text;

    public static Enemigo[] Enemigos => Object.FindObjectsOfType<Enemigo>();

    /// <summary>
    /// Holds the movement keys toward the point until the player stands on it.
    /// </summary>
    public static void CaminarHasta(Vector3 destino, int maximo = 1500)
    {
        for (int i = 0; i < maximo; i++)
        {
            Vector3 d = destino - Jugador.transform.position;
            Soltar("w", "a", "s", "d");
            if (Mathf.Abs(d.x) < 0.15f && Mathf.Abs(d.y) < 0.15f)
            {
                Motor.Frame();
                return;
            }
            Sostener(d.x > 0.15f ? "d" : d.x < -0.15f ? "a" : "none");
            Sostener(d.y > 0.15f ? "w" : d.y < -0.15f ? "s" : "none");
            Motor.Frame();
        }
        Assert.Fail("no llegó a " + destino);
    }

    public static Vector3 Centro(Sala sala) => new Vector3((sala.limiteInferior.x + sala.limiteSuperior.x + 1) / 2f, (sala.limiteInferior.y + sala.limiteSuperior.y + 1) / 2f, 0f);

    public static Vector3 Mundo(Sala sala, Doorway puerta)
    {
        Vector2Int celda = sala.limiteInferior + puerta.position - sala.limiteInferiorPlantilla;
        return new Vector3(celda.x + 0.5f, celda.y + 0.5f, 0f);
    }

    /// <summary>
    /// Walks from the current room's centre through the matching doorways into the room with that
    /// node id, which must be a child of the current one.
    /// </summary>
    public static void EntrarEn(string id)
    {
        Sala sala = Salas[id];
        Sala padre = Salas[sala.idSalaPadre];
        foreach (Doorway puertaPadre in padre.listaPuertas.Where(p => p.isConnected))
        {
            Doorway puertaHijo = sala.listaPuertas.FirstOrDefault(p => p.isConnected && Vector3.Distance(Mundo(sala, p), Mundo(padre, puertaPadre)) < 1.1f);
            if (puertaHijo != null)
            {
                CaminarHasta(Mundo(padre, puertaPadre));
                CaminarHasta(Mundo(sala, puertaHijo));
                CaminarHasta(Centro(sala));
                return;
            }
        }
        Assert.Fail("sin puerta entre " + padre.id + " y " + id);
    }

    /// <summary>
    /// Kills each enemy as it spawns until the room is clear.
    /// </summary>
    public static void LimpiarSala(string id)
    {
        Hasta(() =>
        {
            foreach (Enemigo enemigo in Enemigos)
            {
                enemigo.GetComponent<Vida>().RecibirDano(1000);
            }
            return Salas[id].estaLimpiaDeEnemigos;
        });
    }

    /// <summary>
    /// Everything that Debug.Log prints while the action runs.
    /// </summary>
    public static string Salida(Action accion)
    {
        TextWriter original = Console.Out;
        StringWriter salida = new StringWriter();
        Console.SetOut(salida);
        try
        {
            accion();
        }
        finally
        {
            Console.SetOut(original);
        }
        return salida.ToString();
    }

    /// <summary>
    /// Points the mouse so that the player aims in that direction, and lets the camera settle.
    /// </summary>
    public static void Apuntar(Vector2 direccion)
    {
        Vector2 d = direccion.normalized * 300f;
        Input.MoverRaton(Screen.width / 2f + d.x, Screen.height / 2f + d.y);
        Frames(25);
    }
}
