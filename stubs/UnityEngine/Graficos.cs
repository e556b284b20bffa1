// Stand-in of the Unity engine written for this project: the renderers, sprites, materials,
// animator and grid keep the state that the game sets, and nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Material material;
    }

    /// <summary>
    /// A named placeholder with no pixels; its physics shape is the points that the host gave it.
    /// </summary>
    public class Sprite : Object
    {
        private readonly Vector2[] forma;

        public Sprite(string nombre, params Vector2[] forma)
        {
            name = nombre;
            this.forma = forma;
        }

        /// <summary>
        /// shapeIdx is ignored and every index gives the same points, unlike Unity, which returns
        /// the shape of that index.
        /// </summary>
        public int GetPhysicsShape(int shapeIdx, List<Vector2> physicsShape)
        {
            physicsShape.Clear();
            physicsShape.AddRange(forma);
            return forma.Length;
        }
    }

    public class Shader : Object
    {
        public Shader(string nombre)
        {
            name = nombre;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> valores = new Dictionary<string, float>();

        /// <summary>
        /// The shader is not kept, and HasProperty is true only after SetFloat, whereas Unity asks
        /// the shader.
        /// </summary>
        public Material(Shader shader)
        {
            name = shader.name;
        }

        public void SetFloat(string name, float value)
        {
            valores[name] = value;
        }

        public bool HasProperty(string name)
        {
            return valores.ContainsKey(name);
        }

        public float GetFloat(string name)
        {
            return valores.TryGetValue(name, out float valor) ? valor : 0f;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string nombre)
        {
            name = nombre;
        }
    }

    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> nombres = new Dictionary<int, string>();
        private readonly Dictionary<int, bool> parametros = new Dictionary<int, bool>();

        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        /// <summary>
        /// The numbers are not the ones Unity's StringToHash gives.
        /// </summary>
        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
            {
                hash = unchecked(hash * 31 + c);
            }
            nombres[hash] = name;
            return hash;
        }

        public void SetBool(int id, bool value)
        {
            parametros[id] = value;
        }

        public bool GetBool(int id)
        {
            return parametros.TryGetValue(id, out bool valor) && valor;
        }

        /// <summary>
        /// The names of the bool parameters that are on.
        /// </summary>
        public IEnumerable<string> ParametrosActivos()
        {
            return parametros.Where(p => p.Value).Select(p => nombres.TryGetValue(p.Key, out string n) ? n : p.Key.ToString());
        }
    }

    public class TrailRenderer : Component
    {
        public bool emitting;
        public Material material;
        public float startWidth;
        public float endWidth;
        public float time;
    }

    public class Grid : Behaviour
    {
        public Vector3 cellSize = Vector3.one;

        public Vector3 CellToWorld(Vector3Int cellPosition)
        {
            return transform.TransformPoint(new Vector3(cellPosition.x * cellSize.x, cellPosition.y * cellSize.y, 0f));
        }

        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            Vector3 local = transform.InverseTransformPoint(worldPosition);
            return new Vector3Int((int)System.Math.Floor(local.x / cellSize.x), (int)System.Math.Floor(local.y / cellSize.y), 0);
        }
    }
}
