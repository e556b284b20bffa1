// Stand-in of the Unity engine written for this project: the base of every engine object, with
// the null test of destroyed objects, cloning by Instantiate and the deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int siguienteId;
        private readonly int id = ++siguienteId;
        internal bool destruido;

        public virtual string name { get; set; }

        public Object()
        {
            Motor.objetos.Add(this);
        }

        public int GetInstanceID() => id;

        public override string ToString() => name;

        private static bool EsNulo(Object o) => o is null || o.destruido;

        public static bool operator ==(Object a, Object b)
        {
            if (EsNulo(a) || EsNulo(b))
            {
                return EsNulo(a) && EsNulo(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !EsNulo(o);

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, null);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Clonar(original, parent, original.transform.localPosition, false);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clon = Clonar(original, parent, position, true);
            clon.transform.rotation = rotation;
            return clon;
        }

        /// <summary>
        /// Destroyed at the end of the frame: the scripts get OnDisable first.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !EsNulo(go) && !Motor.pendientesDestruir.Contains(go))
            {
                Motor.pendientesDestruir.Add(go);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Motor.gameObjects.Where(g => !g.destruido && g.activeInHierarchy && g.EnEscenaCargada)
                .SelectMany(g => g.componentes).OfType<T>().ToArray();
        }

        /// <summary>
        /// Copies the hierarchy and the serialized fields of its components; references inside the
        /// hierarchy point to the copy, the others stay shared. The copy wakes when it lands in a
        /// loaded scene.
        /// </summary>
        private static GameObject Clonar(GameObject original, Transform parent, Vector3 posicion, bool posicionMundo)
        {
            Dictionary<Object, Object> mapa = new Dictionary<Object, Object>();
            GameObject clon = CopiarJerarquia(original, mapa);
            clon.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> par in mapa)
            {
                if (par.Key is Component componente && !(componente is Transform))
                {
                    CopiarCampos(componente, (Component)par.Value, mapa);
                }
            }
            if (parent != null)
            {
                clon.transform.SetParent(parent, false);
            }
            else
            {
                clon.escena = SceneManagement.SceneManager.EscenaParaObjetosNuevos();
            }
            if (posicionMundo)
            {
                clon.transform.position = posicion;
            }
            Motor.Despertar(new[] { clon });
            return clon;
        }

        private static GameObject CopiarJerarquia(GameObject original, Dictionary<Object, Object> mapa)
        {
            GameObject copia = new GameObject(original.name, false);
            copia.tag = original.tag;
            copia.layer = original.layer;
            copia.activoPropio = original.activeSelf;
            mapa[original] = copia;
            foreach (Component componente in original.componentes)
            {
                Component nuevo;
                if (componente is Transform t)
                {
                    nuevo = copia.transform;
                    if (t.GetType() != copia.transform.GetType())
                    {
                        nuevo = copia.CambiarTransform((Transform)Activator.CreateInstance(t.GetType(), true));
                    }
                    CopiarCampos(t, nuevo, mapa);
                }
                else
                {
                    nuevo = (Component)Activator.CreateInstance(componente.GetType(), true);
                    nuevo.gameObject = copia;
                    copia.componentes.Add(nuevo);
                }
                mapa[componente] = nuevo;
            }
            foreach (Transform hijo in original.transform.hijos)
            {
                GameObject copiaHijo = CopiarJerarquia(hijo.gameObject, mapa);
                copiaHijo.transform.SetParent(copia.transform, false);
            }
            return copia;
        }

        internal static IEnumerable<FieldInfo> CamposSerializados(Type tipo)
        {
            for (Type t = tipo; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo campo in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((campo.IsPublic || campo.IsDefined(typeof(SerializeField))) && !campo.IsDefined(typeof(NonSerializedAttribute)) && !campo.IsInitOnly)
                    {
                        yield return campo;
                    }
                }
            }
        }

        private static void CopiarCampos(object origen, object destino, Dictionary<Object, Object> mapa)
        {
            foreach (FieldInfo campo in CamposSerializados(origen.GetType()))
            {
                if (EsSerializable(campo.FieldType))
                {
                    campo.SetValue(destino, CopiarValor(campo.GetValue(origen), mapa));
                }
            }
        }

        private static bool EsSerializable(Type tipo)
        {
            if (tipo.IsPrimitive || tipo.IsEnum || tipo == typeof(string) || typeof(Object).IsAssignableFrom(tipo) || tipo.IsValueType)
            {
                return true;
            }
            if (tipo.IsArray && tipo.GetArrayRank() == 1)
            {
                return EsSerializable(tipo.GetElementType());
            }
            if (tipo.IsGenericType && tipo.GetGenericTypeDefinition() == typeof(List<>))
            {
                return EsSerializable(tipo.GetGenericArguments()[0]);
            }
            return tipo.IsClass && tipo.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(tipo);
        }

        private static object CopiarValor(object valor, Dictionary<Object, Object> mapa)
        {
            switch (valor)
            {
                case null:
                    return null;
                case Object o:
                    return mapa.TryGetValue(o, out Object copia) ? copia : o;
                case string _:
                    return valor;
                case Array array:
                    Array nuevo = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        nuevo.SetValue(CopiarValor(array.GetValue(i), mapa), i);
                    }
                    return nuevo;
                case IList lista:
                    IList nuevaLista = (IList)Activator.CreateInstance(lista.GetType());
                    foreach (object elemento in lista)
                    {
                        nuevaLista.Add(CopiarValor(elemento, mapa));
                    }
                    return nuevaLista;
            }
            Type tipo = valor.GetType();
            if (tipo.IsValueType)
            {
                return valor;
            }
            object objeto = Activator.CreateInstance(tipo, true);
            CopiarCampos(valor, objeto, mapa);
            return objeto;
        }
    }
}
