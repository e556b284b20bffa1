/*
 * Gathers shared assets (room node types, character data, materials, special tiles and UI prefabs)
 * on one prefab that is loaded on demand from a Resources folder, so scripts reach it through
 * Instance without a scene object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class GameResources : MonoBehaviour
{
    private static GameResources instance;

    /// <summary>
    /// Loads the asset named GameResources on first access and caches it; if the load returns null,
    /// the next access tries again.
    /// </summary>
    public static GameResources Instance
    {
        get
        {
            // Si no tenemos instancia
            if (instance == null)
            {
                // Carga del archivo servidor de recursos del juego
                instance = Resources.Load<GameResources>("GameResources");
            }

            return instance;
        }
    }

    [Space(10)]
    [Header("DUNGEON")]
    [Tooltip("Rellenar con la dungeon ListaTiposNodoSalaSO")]
    public ListaTiposNodosSalaSO listaTiposNodosSala;

    [Space(10)]
    [Header("SELECCION DE PERSONAJE")]
    [Tooltip("Prefab de Seleccion de Personaje")]
    public GameObject prefabSeleccionPersonaje;

    [Space(10)]
    [Header("PERSONAJE")]
    [Tooltip("Lista de detalles del personaje. Se rellena con los detallesPersonajeSO")]
    public List<DetallesPersonajeSO> listadetallesPersonaje;
    /// <summary>
    /// GameManager reads the chosen character's details and name from here at start-up, so it must
    /// be filled before the game scene loads.
    /// </summary>
    [Tooltip("El SO del personaje actial. Se usará para mantener localizado al personaje entre escenas")]
    public PersonajeActualSO personajeActual;

    [Space(10)]
    [Header("MATERIALES")]
    [Tooltip("Atenuación de materiales")]
    public Material materialAtenuado;
    [Tooltip("Sprite-LitDefault")]
    public Material litMaterial;
    [Tooltip("LIT Shader Varuable")]
    public Shader variableLitShader;

    [Space(10)]
    [Header("PLANTILLAS ESPECIALES")]
    [Tooltip("Colisiones que pueden interactuar con los enemigos")]
    public TileBase[] arrayBaldosasConColisionesNoCaminables;
    [Tooltip("Ruta Preferida para los enemigos")]
    public TileBase rutaBaldosasPredilectaPorEnemigos;

    [Space(10)]
    [Header("UI")]
    [Tooltip("Rellenar Con el prefab IconoMunicion")]
    public GameObject prefabIconoMunicion;
    [Tooltip("Rellenar Con el prefab Corazon")]
    public GameObject prefabCorazon;
}
