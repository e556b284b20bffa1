// Stand-in of the Unity engine written for this project: a tilemap holds a tile per cell; its
// renderer keeps a material and draws nothing.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject { }

    public class Tilemap : Behaviour
    {
        [SerializeField] private List<Vector3Int> celdas = new List<Vector3Int>();
        [SerializeField] private List<TileBase> baldosas = new List<TileBase>();

        public TileBase GetTile(Vector3Int position)
        {
            int indice = celdas.IndexOf(position);
            return indice < 0 ? null : baldosas[indice];
        }

        public void SetTile(Vector3Int position, TileBase tile)
        {
            int indice = celdas.IndexOf(position);
            if (indice < 0)
            {
                celdas.Add(position);
                baldosas.Add(tile);
            }
            else
            {
                baldosas[indice] = tile;
            }
        }
    }

    public class TilemapRenderer : Behaviour
    {
        public Material material;
    }
}
