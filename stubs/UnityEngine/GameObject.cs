// Stand-in of the Unity engine written for this project: game objects, their components and
// RequireComponent, activation and lookups through the hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool activoPropio = true;
        internal Escena escena;
        private readonly HashSet<Type> tiposEnCurso = new HashSet<Type>();

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool enEscenaActual)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            componentes.Add(transform);
            Motor.gameObjects.Add(this);
            if (enEscenaActual)
            {
                escena = SceneManager.EscenaParaObjetosNuevos();
            }
        }

        public bool activeSelf => activoPropio;

        public bool activeInHierarchy => activoPropio && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal GameObject Raiz => transform.parent == null ? this : transform.parent.gameObject.Raiz;

        internal bool EnEscenaCargada => Raiz.escena != null && Raiz.escena.cargada;

        public void SetActive(bool value)
        {
            if (value == activoPropio)
            {
                return;
            }
            if (value)
            {
                activoPropio = true;
                Motor.Despertar(new[] { this });
            }
            else
            {
                bool estabaActivo = activeInHierarchy;
                activoPropio = false;
                if (estabaActivo)
                {
                    Motor.Dormir(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// The RequireComponent types that are missing come first; a type already being added is
        /// not added again, so two scripts that require each other end in one of each.
        /// </summary>
        public Component AddComponent(Type tipo)
        {
            tiposEnCurso.Add(tipo);
            foreach (RequireComponent requerido in tipo.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type tipoRequerido = requerido.m_Type0;
                if (GetComponent(tipoRequerido) == null && !tiposEnCurso.Contains(tipoRequerido))
                {
                    AddComponent(tipoRequerido);
                }
            }
            tiposEnCurso.Remove(tipo);
            Component componente = (Component)Activator.CreateInstance(tipo, true);
            if (componente is Transform nuevoTransform)
            {
                return CambiarTransform(nuevoTransform);
            }
            componente.gameObject = this;
            componentes.Add(componente);
            if (componente is MonoBehaviour && activeInHierarchy && EnEscenaCargada)
            {
                Motor.Despertar(new[] { this });
            }
            return componente;
        }

        internal Transform CambiarTransform(Transform nuevo)
        {
            Transform viejo = transform;
            nuevo.gameObject = this;
            nuevo.localPosition = viejo.localPosition;
            nuevo.localScale = viejo.localScale;
            nuevo.padreInterno = viejo.padreInterno;
            nuevo.padreInterno?.hijos.Remove(viejo);
            nuevo.padreInterno?.hijos.Add(nuevo);
            foreach (Transform hijo in viejo.hijos)
            {
                hijo.padreInterno = nuevo;
                nuevo.hijos.Add(hijo);
            }
            componentes[componentes.IndexOf(viejo)] = nuevo;
            transform = nuevo;
            return nuevo;
        }

        public T GetComponent<T>()
        {
            return componentes.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type tipo)
        {
            return tipo == null ? null : componentes.FirstOrDefault(c => tipo.IsInstanceOfType(c));
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// Itself and its descendants, depth first, leaving out inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> lista = new List<T>();
            Recoger(this, lista);
            return lista.ToArray();
        }

        private static void Recoger<T>(GameObject go, List<T> lista)
        {
            if (!go.activeSelf)
            {
                return;
            }
            lista.AddRange(go.componentes.OfType<T>());
            foreach (Transform hijo in go.transform.hijos.ToArray())
            {
                Recoger(hijo.gameObject, lista);
            }
        }

        /// <summary>
        /// Inactive parents are included here, whereas Unity's overload without includeInactive
        /// leaves inactive objects out.
        /// </summary>
        public T[] GetComponentsInParent<T>()
        {
            List<T> lista = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                lista.AddRange(t.gameObject.componentes.OfType<T>());
            }
            return lista.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type tipo) => gameObject.GetComponent(tipo);

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public T[] GetComponentsInParent<T>() => gameObject.GetComponentsInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool habilitado = true;

        public bool enabled
        {
            get => habilitado;
            set
            {
                if (habilitado != value)
                {
                    habilitado = value;
                    if (this is MonoBehaviour mb)
                    {
                        Motor.CambioHabilitado(mb);
                    }
                }
            }
        }

        /// <summary>
        /// Run once a frame after Update and the coroutines, by the stand-ins that follow other
        /// objects (Cinemachine).
        /// </summary>
        internal virtual void ActualizacionTardia() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool despierto;
        internal bool habilitadoLlamado;
        internal bool iniciado;

        public Coroutine StartCoroutine(System.Collections.IEnumerator rutina)
        {
            return Motor.IniciarCorrutina(this, rutina);
        }

        public void StopCoroutine(Coroutine rutina)
        {
            if (rutina != null)
            {
                rutina.terminada = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine rutina in Motor.corrutinas)
            {
                if (rutina.dueno == this)
                {
                    rutina.terminada = true;
                }
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Activator.CreateInstance<T>();
        }
    }

    public class Transform : Component
    {
        [SerializeField] private Vector3 posicionLocal;
        /// <summary>
        /// Only a rotation about z is kept, where a Unity transform holds a full 3D rotation.
        /// </summary>
        [SerializeField] private float rotacionLocal;
        [SerializeField] private Vector3 escalaLocal = Vector3.one;
        internal Transform padreInterno;
        internal readonly List<Transform> hijos = new List<Transform>();

        public Transform parent => padreInterno;

        public Vector3 localPosition { get => posicionLocal; set => posicionLocal = value; }

        public Vector3 localScale { get => escalaLocal; set => escalaLocal = value; }

        public Vector3 position
        {
            get => padreInterno == null ? posicionLocal : padreInterno.TransformPoint(posicionLocal);
            set => posicionLocal = padreInterno == null ? value : padreInterno.InverseTransformPoint(value);
        }

        private float RotacionMundo() => rotacionLocal + (padreInterno == null ? 0f : padreInterno.RotacionMundo());

        public Vector3 eulerAngles
        {
            get => new Vector3(0f, 0f, RotacionMundo());
            set => rotacionLocal = value.z - (padreInterno == null ? 0f : padreInterno.RotacionMundo());
        }

        public Quaternion rotation
        {
            // The z of this Quaternion holds the angle in degrees, not a quaternion component as
            // in Unity, and the setter reads it back the same way.
            get => new Quaternion { z = RotacionMundo() };
            set => eulerAngles = new Vector3(0f, 0f, value.z);
        }

        internal Vector3 EscalaMundo()
        {
            Vector3 padre = padreInterno == null ? Vector3.one : padreInterno.EscalaMundo();
            return new Vector3(escalaLocal.x * padre.x, escalaLocal.y * padre.y, escalaLocal.z * padre.z);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 posicionMundo = position;
            padreInterno?.hijos.Remove(this);
            padreInterno = p;
            p?.hijos.Add(this);
            // Only the world position is kept on reparenting; Unity also keeps the world rotation
            // and scale when worldPositionStays is true.
            if (worldPositionStays)
            {
                position = posicionMundo;
            }
        }

        public Vector3 TransformPoint(Vector3 punto)
        {
            float radianes = rotacionLocal * Mathf.Deg2Rad;
            Vector3 escalado = new Vector3(punto.x * escalaLocal.x, punto.y * escalaLocal.y, punto.z * escalaLocal.z);
            Vector3 local = new Vector3(escalado.x * Mathf.Cos(radianes) - escalado.y * Mathf.Sin(radianes),
                escalado.x * Mathf.Sin(radianes) + escalado.y * Mathf.Cos(radianes), escalado.z) + posicionLocal;
            return padreInterno == null ? local : padreInterno.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 punto)
        {
            Vector3 d = (padreInterno == null ? punto : padreInterno.InverseTransformPoint(punto)) - posicionLocal;
            float radianes = -rotacionLocal * Mathf.Deg2Rad;
            Vector3 girado = new Vector3(d.x * Mathf.Cos(radianes) - d.y * Mathf.Sin(radianes), d.x * Mathf.Sin(radianes) + d.y * Mathf.Cos(radianes), d.z);
            return new Vector3(Dividir(girado.x, escalaLocal.x), Dividir(girado.y, escalaLocal.y), Dividir(girado.z, escalaLocal.z));
        }

        private static float Dividir(float a, float b) => b == 0f ? 0f : a / b;
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// anchoredPosition is just the local position here, ignoring anchors and pivot, which
        /// Unity measures it from.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
