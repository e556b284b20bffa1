using System.Collections.Generic;
using UnityEngine;

public class NodoSalaSO : ScriptableObject
{
	[HideInInspector] public string id; // este id se proceso en el editor de código, en la clase 'GraficoNodoSala'

	// Grafico que contiene el nodo a crear
    [HideInInspector] public GraficoNodoSalaSO graficoNodoSala;

	public TipoNodoSalaSO tipoNodoSala;
	[HideInInspector] public ListaTiposNodosSalaSO listaTiposNodoSala; // Por si hay que hacer algun cambio se tiene la referencia

	/// <summary>
	/// Parents and children are stored as ids and resolved through
	/// GraficoNodoSalaSO.GetNodoSala(string); an id missing from the graph resolves to null.
	/// </summary>
	[HideInInspector] public List<string> listaNodoSalaPadreID = new List<string>();
	[HideInInspector] public List<string> listaNodoSalaHijoID = new List<string>();
}
