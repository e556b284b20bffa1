// The start: loads the main menu on the engine stand-in and reads one command a line from standard
// input (see README), running frames as the engine's player loop would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// An optional argument seeds Random, so that a game can be played again the same way.
    /// </summary>
    public static void Main(string[] args)
    {
        Anfitrion.Preparar(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        string linea;
        while (!Application.haSalido && (linea = Console.ReadLine()) != null)
        {
            string[] partes = linea.Trim().Split(' ', 2);
            string argumento = partes.Length > 1 ? partes[1] : "";
            switch (partes[0])
            {
                case "frames":
                    Frames(argumento == "" ? 1 : int.Parse(argumento));
                    break;
                case "key":
                    Input.PulsarTecla(Input.CodigoDeNombre(argumento));
                    Frames(1);
                    Input.SoltarTecla(Input.CodigoDeNombre(argumento));
                    break;
                case "hold":
                    Input.PulsarTecla(Input.CodigoDeNombre(argumento));
                    break;
                case "release":
                    Input.SoltarTecla(Input.CodigoDeNombre(argumento));
                    break;
                case "mouse":
                    float[] xy = argumento.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    Input.MoverRaton(xy[0], xy[1]);
                    break;
                case "scroll":
                    Input.GirarRueda(float.Parse(argumento, CultureInfo.InvariantCulture));
                    Frames(1);
                    break;
                case "click":
                    Pulsar(argumento);
                    break;
                case "type":
                    Object.FindObjectsOfType<TMP_InputField>().First().text = argumento;
                    break;
                case "show":
                    Console.WriteLine(string.Join(Environment.NewLine, Pantalla()));
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("Orden desconocida: " + linea);
                    break;
            }
        }
    }

    private static void Frames(int numero)
    {
        for (int i = 0; i < numero && !Application.haSalido; i++)
        {
            Motor.Frame();
        }
    }

    /// <summary>
    /// A button press: the public method of that name on the active script that has it.
    /// </summary>
    public static void Pulsar(string metodo)
    {
        MonoBehaviour script = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(mb => mb.enabled && mb.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) != null);
        if (script == null)
        {
            Console.WriteLine("Ningún botón activo hace " + metodo);
            return;
        }
        script.GetType().GetMethod(metodo, Type.EmptyTypes).Invoke(script, null);
    }

    /// <summary>
    /// One line an active object that shows something: name, position, text, sprite, colour, alpha
    /// and the animator flags that are on.
    /// </summary>
    public static List<string> Pantalla()
    {
        List<string> lineas = new List<string>();
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            GameObject go = t.gameObject;
            List<string> partes = new List<string>();
            TextMeshProUGUI texto = go.GetComponent<TextMeshProUGUI>();
            if (texto != null && texto.text != "")
            {
                partes.Add("\"" + texto.text.Replace("\n", "\\n") + "\" " + texto.color);
            }
            TMP_InputField campo = go.GetComponent<TMP_InputField>();
            if (campo != null)
            {
                partes.Add("campo \"" + campo.text + "\"");
            }
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.sprite != null)
            {
                partes.Add("sprite " + sprite.sprite.name + Alpha(sprite.material));
            }
            Image imagen = go.GetComponent<Image>();
            if (imagen != null)
            {
                partes.Add("imagen " + (imagen.sprite != null ? imagen.sprite.name + " " : "") + imagen.color);
            }
            CanvasGroup grupo = go.GetComponent<CanvasGroup>();
            if (grupo != null)
            {
                partes.Add("alpha " + grupo.alpha.ToString("0.00", CultureInfo.InvariantCulture));
            }
            TilemapRenderer tilemap = go.GetComponent<TilemapRenderer>();
            if (tilemap != null && go.tag == "groundTilemap")
            {
                partes.Add("tilemap" + Alpha(tilemap.material));
            }
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.ParametrosActivos().Any())
            {
                partes.Add("[" + string.Join(", ", animator.ParametrosActivos().OrderBy(p => p)) + "]");
            }
            if (partes.Count > 0)
            {
                lineas.Add(go.name + " " + t.position + ": " + string.Join(" ", partes));
            }
        }
        return lineas;
    }

    private static string Alpha(Material material)
    {
        return material == null ? "" : " " + material.name + (material.HasProperty("Alpha_Slider") ? " Alpha_Slider " + material.GetFloat("Alpha_Slider").ToString("0.00", CultureInfo.InvariantCulture) : "");
    }
}
