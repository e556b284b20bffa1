/*
 * Asset that holds a character's base data: its prefab, animator controller, starting health and
 * immunity settings, starting weapons and sprites. Personaje.Initialize reads listaArmaInicial to
 * build its weapons and cantidadVidaPersonaje to set its health. ControlPersonaje compares
 * armaInicial against the weapons built this way to pick the one selected at start.
 */
using System.Collections.Generic;

using UnityEngine;



[CreateAssetMenu(fileName = "Detalles_Personaje_", menuName = "Scriptable Objects/Personaje/Detalles de Personaje")]

public class DetallesPersonajeSO : ScriptableObject


{

    #region Header Details Base Player

    [Space(10)]

    [Header("DETALLES BASE JUGADOR")]

    #endregion Header Detalles Base Player



    #region Tooltip



    [Tooltip("Nombre del personaje")]

    public string nombrePersinaje;



    [Tooltip("Prefabs para el jugador")]

    public GameObject prefabPersonaje;



    [Tooltip("Controlador de animacion del personaje")]

    public RuntimeAnimatorController controladorDeAnimacionPersonaje;



    #endregion Tooltip



    #region Header Vida



    [Space(10)]

    [Header("VIDA")]



    #endregion Header



    #region Tooltip



    [Tooltip("Vida Inicial del personaje")]

    public int cantidadVidaPersonaje;



    [Tooltip("Controla si el personaje esta en tiempo de inmunidad")]

    public bool esInmuneDespuesDeGolpe;



    [Tooltip("Controla el tiempo de inmunidad")]

    public float tiempoInmunidad;



    #endregion Tooltip



    #region Header Arma



    [Space(10)]

    [Header("ARMA")]



    #endregion Header



    #region Tooltip



    [Tooltip("Arma inicial con la que empieza el personaje")]

    public DetallesArmaSO armaInicial;



    /// <summary>
    /// Each entry becomes one Arma in Personaje.listaArmas, in this order. armaInicial is only
    /// selected at start if the same asset is also in this list.
    /// </summary>
    [Tooltip("Lista de armas iniciales")]

    public List<DetallesArmaSO> listaArmaInicial;



    #endregion Tooltip



    #region Header Sprites



    [Space(10)]

    [Header("SPRITES")]



    #endregion Header Sprites



    #region Tooltip



    [Tooltip("Sprite del personaje que será su Icono en el mapa")]

    public Sprite iconoMiniMapaPersonaje;



    [Tooltip("Sprite de la mano del jugador")]

    public Sprite spriteManoPersonaje;



    #endregion Tooltip



}
