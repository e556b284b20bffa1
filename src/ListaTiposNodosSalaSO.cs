/*
 * Asset holding the list of room-node types; the tooltip asks that every TipoNodoSalaSO in the
 * game be listed.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ListaTiposNodosSalaSO", menuName = "Scriptable Objects/Dungeon/Lista Tipo Nodo Sala")]
public class ListaTiposNodosSalaSO : ScriptableObject
{
	[Space(10f)]
	[Header("LISTA TIPOS NODOS SALA")]
	[Tooltip("Esta lista debe estar rellena con todos los tipos de 'TiposNodoSalaSO' para el juego")]
	public List<TipoNodoSalaSO> lista;

}
