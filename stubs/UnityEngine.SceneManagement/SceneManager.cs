// Stand-in of the Unity engine written for this project: scenes are builders that the host
// registers; loads and unloads take effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    internal class Escena
    {
        public string nombre;
        public bool cargada;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> constructores = new Dictionary<string, Action>();
        private static readonly List<Escena> cargadas = new List<Escena>();
        private static readonly List<(string nombre, LoadSceneMode? modo)> pendientes = new List<(string, LoadSceneMode?)>();
        private static Escena enConstruccion;

        /// <summary>
        /// The host registers what builds the scene of that name.
        /// </summary>
        public static void RegistrarEscena(string nombre, Action constructor)
        {
            constructores[nombre] = constructor;
        }

        public static string[] EscenasCargadas => cargadas.Select(e => e.nombre).ToArray();

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            pendientes.Add((sceneName, mode));
        }

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, whose UnloadSceneAsync returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadSceneAsync(string sceneName)
        {
            pendientes.Add((sceneName, null));
        }

        internal static Escena EscenaParaObjetosNuevos()
        {
            return enConstruccion ?? cargadas.FirstOrDefault();
        }

        internal static void ProcesarCargas()
        {
            while (pendientes.Count > 0)
            {
                (string nombre, LoadSceneMode? modo) = pendientes[0];
                pendientes.RemoveAt(0);
                if (modo == null)
                {
                    cargadas.Where(e => e.nombre == nombre).ToList().ForEach(Descargar);
                    continue;
                }
                if (modo == LoadSceneMode.Single)
                {
                    cargadas.ToList().ForEach(Descargar);
                }
                Escena escena = new Escena() { nombre = nombre };
                enConstruccion = escena;
                // A name that was never registered throws KeyNotFoundException here, unlike Unity,
                // which logs an error and loads nothing.
                constructores[nombre]();
                enConstruccion = null;
                escena.cargada = true;
                cargadas.Add(escena);
                Motor.Despertar(Motor.gameObjects.Where(g => g.escena == escena && g.transform.parent == null).ToList());
            }
        }

        private static void Descargar(Escena escena)
        {
            foreach (GameObject raiz in Motor.gameObjects.Where(g => g.escena == escena && g.transform.parent == null).ToList())
            {
                Motor.DestruirAhora(raiz);
            }
            escena.cargada = false;
            cargadas.Remove(escena);
        }

        internal static void Reiniciar()
        {
            pendientes.Clear();
            cargadas.ToList().ForEach(Descargar);
            constructores.Clear();
        }
    }
}
