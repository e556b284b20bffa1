/*
 * Editor asset for one room layout: prefab, node type, bounds in the prefab's local tile
 * coordinates, doorways and enemy spawn data. DungeonBuilder keys templates by guid, filters them
 * by tipoNodoSala, and copies bounds and doorways into each Sala, giving every room new Doorway
 * objects so placement flags stay per room.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SO metadata para cada uan de las salas que contienen los datos de las salas de tipo Sala Inicio, Boss, Cofre , Spawn de enemigos,
/// salas de pasillos, salas tipo lobby, las de power ups, las salas de apuestas o tienda opcionalmente, etc
/// </summary>
[CreateAssetMenu(fileName = "Sala_" , menuName = "Scriptable Objects/Dungeon/Sala")]
public class RoomTemplateSO : ScriptableObject
{
    /// <summary>
    /// Key in DungeonBuilder's template dictionary and copied to Sala.idPlantilla; on a duplicate
    /// only the first is kept.
    /// </summary>
    [HideInInspector] public string guid;

    #region Cabecera PREFAB SALA
    [Space(10)]
    [Header("PREFAB SALA")]

    [Tooltip("El GameObject PREFAB para la sala (Este contendrá todos los planos de la sala y el entorno")]
    public GameObject prefab;

    [HideInInspector] public GameObject previousPrefab;
    #endregion Cabecera PREFAB SALA

    #region Cabecera CONFIGURACION SALA
    [Space(10)]
    [Header("CONFIGURACION SALA")]

    [Tooltip("El TipoNodoSalaSO. Los tipos de nodos sala corresponden a los nodos usados en el editor, EXCEPTUANDO LOS PASILLOS. En el editor solo existen 'Pasillo'. En las plantillas de sala hay 2 tipos: 'PasilloEW, y PasilloNS")]
    public TipoNodoSalaSO tipoNodoSala;

    /// <summary>
    /// Subtracted from a placed room's limiteInferior to position the prefab: a placed corner
    /// (10,4) with this at (-3,-2) puts the prefab at (13,6).
    /// </summary>
    [Tooltip("Si dibujas un rectangulo alrededor de la sala , el límite inferior representa la esquina inferior izquierda de ese rectángulo." +
        "Esto ha de ser establecido para el mapa de la sala (usando el Coordinate Brush para conseguir la posicion de la celda en el mapa de esa esquina inferior izquierda" +
        "(NOTA: Esta es la posicion local del mapa, NO de la Global")]
    public Vector2Int limiteInferior;

    /// <summary>
    /// Overlap tests treat both corners as inclusive, so rooms sharing an edge cell count as
    /// overlapping.
    /// </summary>
    [Tooltip("Si dibujas un rectangulo alrededor de la sala , el límite superior representa la esquina superior izquierda de ese rectángulo." +
        "Esto ha de ser establecido para el mapa de la sala (usando el Coordinate Brush para conseguir la posicion de la celda en el mapa de esa esquina superior izquierda" +
        "(NOTA: Esta es la posicion local del mapa, NO de la Global")]
    public Vector2Int limiteSuperior;

    /// <summary>
    /// Placement takes the first doorway here facing opposite the parent doorway; with none, the
    /// parent doorway is marked unavailable.
    /// </summary>
    [Tooltip("Ha de existir un número máximo de puertas para una sala - Una para cada dirección (N,S,E,W). Estas deben tener siempre un tamaño de 3 celdas, siendo la celda contral la que 'coordine' esta")]
    [SerializeField] public List<Doorway> doorwayList;

    [Tooltip("Cada una de las posiciones posibles para el Spawn de Enemigos y Cofres En las coordenadas de la habitación se añadirán en este array")]

    #endregion Cabecera CONFIGURACION SALA

    #region Cabecera DETALLES ENEMIGO

    [Space(10)]
    [Header("DETALLES ENEMIGO")]
    public List<ObjetosSpawneablesPorNivel<DetallesEnemigoSO>> listaEnemigosPorNivel;

    [Tooltip("rELLENAR LA LISTA CON LOS PARAMETROS DE SPAEN PARA LOS ENEMIGOS")]
    public List<ParametrosSpawnEnemigosSala> listaParametrosSpawnEnemigosSalas;

    #endregion Cabecera DETALLES ENEMIGO

    public Vector2Int[] spawnPositionArray;

    /// <summary>
    /// Obtiene doorwayList
    /// </summary>
    /// <returns></returns>
    public List<Doorway> GetDoorwayList()
    {
        return doorwayList;
    }
}
