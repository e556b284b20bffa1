using UnityEngine;

/// <summary>
/// One doorway of a room template. DungeonBuilder copies it into each Sala and marks the copy
/// connected or unavailable while it places the rooms.
/// </summary>
[System.Serializable]
public class Doorway
{
    [Tooltip("Celda de la puerta en las coordenadas de la plantilla de la sala")]
    public Vector2Int position;

    [Tooltip("Hacia donde mira la puerta")]
    public Orientation orientation;

    [Tooltip("El prefab de la puerta que se instancia cuando la puerta queda conectada")]
    public GameObject doorPrefab;

    [Header("COPIA DE BALDOSAS DE LA PUERTA")]
    [Tooltip("La posición superior izquierda desde la que empezar a copiar las baldosas de la puerta")]
    public Vector2Int doorwayStartCopyPosition;

    [Tooltip("El ancho en baldosas de la puerta a copiar")]
    public int doorwayCopyTileWidth;

    [Tooltip("El alto en baldosas de la puerta a copiar")]
    public int doorwayCopyTileHeight;

    [HideInInspector] public bool isConnected = false;

    [HideInInspector] public bool isUnavailable = false;
}
