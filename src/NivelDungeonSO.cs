/*
 * Describes one dungeon level as an editor asset. DungeonBuilder.GenerarDungeon loads
 * listaPlantillasSala into its guid lookup and searches it by node type, then draws one graph from
 * listaGraficoNodoSala at random per outer attempt. Sala compares this asset by reference to find
 * a room's spawn parameters.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NivelDungeon_", menuName = "Scriptable Objects/Dungeon/Nivel Dungeon")]
public class NivelDungeonSO : ScriptableObject
{
    #region Cabecera DETALLES BÁSICOS DE NIVEL

    [Space(10)]
    [Header("DETALLES BÁSICOS DE NIVEL")]

    [Tooltip("El nombre del nivel")]
    public string nombreNivel;

    #endregion

    #region Cabecera PLANTILLAS DE SALA PARA EL NIVEL

    /// <summary>
    /// A node type with no matching template here makes GetPlantillaSalaAleatoria return null.
    /// </summary>
    [Space(10)]
    [Header("PLANTILLAS DE SALA PARA EL NIVEL")]

    [Tooltip("Llena la lista con las plantillas que quieres que sean parte del nivelAsegurate que cada tipo de sala posible tiene, al menos una plantilla")]

    //Lista con las plantilas que se utilizaran para una dungeon en concreto
    public List<RoomTemplateSO> listaPlantillasSala;

    #endregion Cabecera PLANTILLAS DE SALA PARA ESTE NIVEL

    #region Cabecera GRÁFICO NODO SALA PARA ESTE NIVEL

    [Space(10)]
    [Header("GRAFICOS DE SALA POR NODOS PARA EL NIVEL")]
    [Tooltip("Llena esta lista con los Gráficos de nodos que quieras para seleccionar aleatoriamente para el nivel")]
    public List<GraficoNodoSalaSO> listaGraficoNodoSala;

    #endregion Cabecera GRÁFICO NODO SALA PARA ESTE NIVEL
}
