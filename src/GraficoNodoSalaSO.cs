using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GraficoNodosSalas", menuName = "Scriptable Objects/Dungeon/Grafico de Salas por Nodos")]
public class GraficoNodoSalaSO : ScriptableObject
{
	#region Header Grafico
	[HideInInspector]
	public ListaTiposNodosSalaSO listaTiposNodoSala;
	#endregion Header Grafico

	[HideInInspector] public List<NodoSalaSO> listaNodosSala = new List<NodoSalaSO>();
	/// <summary>
	/// Unity does not serialize Dictionary fields, so this is rebuilt from listaNodosSala in Awake
	/// rather than stored in the asset.
	/// </summary>
	[HideInInspector] public Dictionary<string, NodoSalaSO> diccionarioNodoSala = new Dictionary<string, NodoSalaSO>();


	private void Awake()
	{
		LoadDiccionarioNodoSala();
	}

	// Cargar el diccionario con los nodos desde la lista 'listaNodosSala'
	private void LoadDiccionarioNodoSala()
	{
		diccionarioNodoSala.Clear();

		foreach (NodoSalaSO nodoSala in listaNodosSala)
		{
			// Indexer assignment means a repeated id keeps the last node in list order instead of
			// throwing.
			diccionarioNodoSala[nodoSala.id] = nodoSala;
		}
	}

	/// <summary>
	/// Recibe el tipo del nodo hijo que se quiere en específico <para/>
	/// Consigue el NodoSala que tenga linkado dicho tipoNodoSala , si lo encuentra retorna dicho NodoSala y en caso de no existir retorna null
	/// </summary>
	public NodoSalaSO GetNodoSala(TipoNodoSalaSO tipoNodoSala)
	{
		// Linear scan in list order: with several nodes of one type, only the first is ever
		// returned.
		foreach(NodoSalaSO nodoSala in listaNodosSala)
		{
			if(nodoSala.tipoNodoSala == tipoNodoSala)
			{
				return nodoSala;
			}
		}
		return null;
	}

	/// <summary>
	/// Método que retorna los nodos hijos de un NodoSala desde una lista
	/// </summary>
	public IEnumerable<NodoSalaSO> GetNodosSalaHijos(NodoSalaSO nodoPadre)
	{
		// Lazy: ids resolve only as the caller enumerates, and an id missing from the dictionary
		// yields null.
		foreach (string hijoId in nodoPadre.listaNodoSalaHijoID)
		{
			yield return GetNodoSala(hijoId);
		}
	}

    /// <summary>
	/// método get del nodo, obtine nodos desde el diccionario 'diccionarioNodoSala' utilizando el id del nodo '[key]=id nodo'
	/// </summary>
	public NodoSalaSO GetNodoSala(string idNodo)
	{

		if (diccionarioNodoSala.TryGetValue(idNodo, out NodoSalaSO nodoSala))
		{
			return nodoSala;
		}
		return null;
	}

}
