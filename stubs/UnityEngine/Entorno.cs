// Stand-in of the Unity engine written for this project: time, input set by the host, logging,
// resources, the application, the cursor, the screen and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None,
        Space,
        Return,
        Escape,
        Minus,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, D, R, S, T, W,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        Mouse0, Mouse1
    }

    /// <summary>
    /// The input state that the host sets between frames.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> pulsadas = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pulsadasEsteFrame = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }

        public static bool GetKeyDown(KeyCode key) => pulsadasEsteFrame.Contains(key);

        public static bool GetKeyDown(string name) => GetKeyDown(CodigoDeNombre(name));

        public static bool GetMouseButton(int button) => pulsadas.Contains(KeyCode.Mouse0 + button);

        /// <summary>
        /// Any axis name other than "Vertical" reads the horizontal keys here, whereas Unity looks
        /// the axis up in its input settings and fails on a name that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            bool vertical = axisName == "Vertical";
            float positivo = pulsadas.Contains(vertical ? KeyCode.W : KeyCode.D) || pulsadas.Contains(vertical ? KeyCode.UpArrow : KeyCode.RightArrow) ? 1f : 0f;
            float negativo = pulsadas.Contains(vertical ? KeyCode.S : KeyCode.A) || pulsadas.Contains(vertical ? KeyCode.DownArrow : KeyCode.LeftArrow) ? 1f : 0f;
            return positivo - negativo;
        }

        /// <summary>
        /// A key by the name the engine gives it: "space", "r", "1", "up", "mouse0"...
        /// </summary>
        public static KeyCode CodigoDeNombre(string nombre)
        {
            nombre = nombre.Replace(" ", "");
            if (nombre.Length == 1 && char.IsDigit(nombre[0]))
            {
                return KeyCode.Alpha0 + (nombre[0] - '0');
            }
            if (Enum.TryParse(nombre, true, out KeyCode codigo) || Enum.TryParse(nombre + "Arrow", true, out codigo))
            {
                return codigo;
            }
            throw new ArgumentException("Tecla desconocida: " + nombre);
        }

        public static void PulsarTecla(KeyCode tecla)
        {
            if (pulsadas.Add(tecla))
            {
                pulsadasEsteFrame.Add(tecla);
            }
        }

        public static void SoltarTecla(KeyCode tecla)
        {
            pulsadas.Remove(tecla);
        }

        public static void MoverRaton(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0f);
        }

        /// <summary>
        /// The wheel turns for the next frame only.
        /// </summary>
        public static void GirarRueda(float delta)
        {
            mouseScrollDelta = new Vector2(0f, delta);
        }

        internal static void FinDeFrame()
        {
            pulsadasEsteFrame.Clear();
            mouseScrollDelta = Vector2.zero;
        }

        internal static void Reiniciar()
        {
            pulsadas.Clear();
            FinDeFrame();
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registrados = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return registrados.TryGetValue(path, out Object recurso) ? recurso as T : null;
        }

        /// <summary>
        /// The host puts an asset where the game loads it from.
        /// </summary>
        public static void Registrar(string path, Object recurso)
        {
            registrados[path] = recurso;
        }
    }

    public static class Application
    {
        public static bool haSalido { get; internal set; }

        /// <summary>
        /// Quit only sets haSalido in this stub; in a Unity player it closes the application.
        /// </summary>
        public static void Quit()
        {
            haSalido = true;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>
    /// An orthographic camera; the main one is the camera tagged "MainCamera".
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The z of the given point is returned unchanged and the camera's rotation is ignored,
            // unlike Unity, where z is a distance in front of the camera.
            float unidadesPorPixel = 2f * orthographicSize / Screen.height;
            Vector3 centro = transform.position;
            return new Vector3(centro.x + (position.x - Screen.width / 2f) * unidadesPorPixel,
                centro.y + (position.y - Screen.height / 2f) * unidadesPorPixel, position.z);
        }
    }
}
