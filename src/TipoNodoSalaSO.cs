/*
 * Asset describing one room-node type: a display name plus flags marking corridor, north-south or
 * east-west corridor, entrance, boss room or unassigned.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TipoNodosSala", menuName = "Scriptable Objects/Dungeon/Tipo Nodo Sal")]
public class TipoNodoSalaSO : ScriptableObject
{
	public string nombreTipoNodoSala;

	[Header("Un tipo tiene que ser un Pasillo")]
	public bool esPasillo = false;

	[Header("Un tipo tiene que ser un PasilloNS")]
	public bool esPasilloNS = false;

	[Header("Un tipo tiene que ser un PasilloEW")]
	public bool esPasilloEW = false;

	[Header("Un tipo tiene que ser una Entrada")]
	public bool esEntrada = false;

	[Header("Un tipo tiene que ser una BossRoom")]
	public bool esBossRoom = false;

	[Header("Un tipo tiene que ser nulo -Sin Asignar- ")]
	public bool esNull = false;

	/// <summary>
	/// Defaults to true, unlike the other flags, so a new type is shown in the node room editor
	/// unless unchecked.
	/// </summary>
	[Header("Marcar solo el tipo de habitación que deberia ser Visible en el editor")]
	public bool mostrarEnEditorDeSalasPorNodos = true;

	
}
