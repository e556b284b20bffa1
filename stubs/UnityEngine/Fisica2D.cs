// Stand-in of the Unity engine written for this project: plain 2D physics. Bodies move by their
// velocity or MovePosition each fixed step; overlapping axis-aligned bounds send OnTriggerEnter2D,
// OnCollisionEnter2D and OnCollisionStay2D. Nothing is pushed apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        private Vector2? destino;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>
        /// The body lands there at the next fixed step.
        /// </summary>
        public void MovePosition(Vector2 posicion)
        {
            destino = posicion;
        }

        internal void Mover()
        {
            if (destino.HasValue)
            {
                position = destino.Value;
                destino = null;
            }
            else if (velocity != Vector2.zero)
            {
                // Only velocity or MovePosition moves a body in this stub: no gravity, drag or
                // mass act on it, as they do on a dynamic Unity body.
                position += velocity * Time.fixedDeltaTime;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual bool Limites(out Vector2 min, out Vector2 max)
        {
            min = max = Vector2.zero;
            return false;
        }

        internal Rigidbody2D Cuerpo()
        {
            return GetComponentsInParent<Rigidbody2D>().FirstOrDefault();
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override bool Limites(out Vector2 min, out Vector2 max)
        {
            Vector3 escala = transform.EscalaMundo();
            Vector2 mitad = new Vector2(Mathf.Abs(size.x * escala.x), Mathf.Abs(size.y * escala.y)) / 2f;
            Vector2 centro = transform.TransformPoint(offset);
            min = centro - mitad;
            max = centro + mitad;
            return true;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override bool Limites(out Vector2 min, out Vector2 max)
        {
            base.Limites(out min, out max);
            if (points.Length == 0)
            {
                return false;
            }
            // A polygon is tested by the box around its points, so slanted or concave shapes touch
            // earlier here than in Unity.
            List<Vector2> mundo = points.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToList();
            min = new Vector2(mundo.Min(p => p.x), mundo.Min(p => p.y));
            max = new Vector2(mundo.Max(p => p.x), mundo.Max(p => p.y));
            return true;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        private static readonly HashSet<(int, int)> capasIgnoradas = new HashSet<(int, int)>();
        private static HashSet<(int, int)> contactos = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                capasIgnoradas.Add((layer1, layer2));
                capasIgnoradas.Add((layer2, layer1));
            }
            else
            {
                capasIgnoradas.Remove((layer1, layer2));
                capasIgnoradas.Remove((layer2, layer1));
            }
        }

        internal static void Reiniciar()
        {
            capasIgnoradas.Clear();
            contactos.Clear();
        }

        internal static void Simular()
        {
            foreach (Rigidbody2D cuerpo in Object.FindObjectsOfType<Rigidbody2D>())
            {
                cuerpo.Mover();
            }
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            List<(Collider2D, Collider2D)> nuevos = new List<(Collider2D, Collider2D)>();
            HashSet<(int, int)> actuales = new HashSet<(int, int)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                if (!colliders[i].Limites(out Vector2 minA, out Vector2 maxA))
                {
                    continue;
                }
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    Rigidbody2D cuerpoA = a.Cuerpo();
                    Rigidbody2D cuerpoB = b.Cuerpo();
                    if ((cuerpoA == null && cuerpoB == null) || cuerpoA == cuerpoB || capasIgnoradas.Contains((a.gameObject.layer, b.gameObject.layer))
                        || !b.Limites(out Vector2 minB, out Vector2 maxB)
                        || minA.x >= maxB.x || minB.x >= maxA.x || minA.y >= maxB.y || minB.y >= maxA.y)
                    {
                        continue;
                    }
                    (int, int) clave = (a.GetInstanceID(), b.GetInstanceID());
                    actuales.Add(clave);
                    // Trigger pairs report only on the step they begin to overlap, and
                    // OnTriggerStay2D, OnTriggerExit2D and OnCollisionExit2D are never sent,
                    // unlike Unity; solid pairs report on every step they overlap.
                    if (!contactos.Contains(clave) || !(a.isTrigger || b.isTrigger))
                    {
                        nuevos.Add((a, b));
                    }
                }
            }
            HashSet<(int, int)> anteriores = contactos;
            contactos = actuales;
            foreach ((Collider2D a, Collider2D b) in nuevos)
            {
                if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (a.isTrigger || b.isTrigger)
                {
                    Motor.EnviarAObjeto(a.gameObject, "OnTriggerEnter2D", b);
                    Motor.EnviarAObjeto(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    string mensaje = anteriores.Contains((a.GetInstanceID(), b.GetInstanceID())) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Motor.EnviarAObjeto(a.gameObject, mensaje, new Collision2D() { collider = b });
                    Motor.EnviarAObjeto(b.gameObject, mensaje, new Collision2D() { collider = a });
                }
            }
        }
    }
}
