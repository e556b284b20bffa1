/*
 * Stores one enemy type's settings as an asset created from the editor menu: name, prefab, health
 * per dungeon level, immunity after a hit and chase distance. OnValidate passes these fields to
 * HelperUtilities checks whenever values change in the editor.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName ="DetallesEnemigo_",menuName ="Scriptable Objects/Enemigo/Detalles Enemigo")]
public class DetallesEnemigoSO : ScriptableObject
{

    #region DETALLES BASE ENEMIGO
    [Space(10)]
    [Header("DETALLES BASE ENEMIGO")]
    [Tooltip("Nombre del enemigo")]
    public string nombreEnemigo;

    [Tooltip("El prefab del Enemigo")]
    public GameObject prefabEnemigo;

    #endregion DETALLES BASE ENEMIGO

    #region VIDA DEL ENEMIGO
    [Space(10)]
    [Header("VIDA ENEMIGO")]
    [Tooltip("La vida del enemigo para cada nivel")]
    public DetallesVidaEemigo[] arrayDetallesVidaEnemigo;

    [Tooltip("Selecciona si tiene inmunidad despues de ser golpeado")]
    public bool esInmuneDespuesGolpe;

    [Tooltip("Tiempo de Inmunidad Tras ser Golpeado")]
    public float tiempoDeInmunidad;
    #endregion
    #region VALIDACION
    private void OnValidate()
    {
        #region Validaciones DETALLES BASE ENEMIGO

        HelperUtilities.ValidateCheckEmptyString(this, "nombreEnemigo", nombreEnemigo);
        HelperUtilities.ValidateCheckNullValue(this, "prefabEnemigo", prefabEnemigo);

        // The chase distance is checked here with the base details, even though its field is
        // declared at the end of the class.
        HelperUtilities.ValidateCheckPositiveValue(this,"distanciaAggro",distanciaAggro,false);

        #endregion Validaciones DETALLES BASE ENEMIGO

        #region Validaciones HEALTH ENEMIGO

        HelperUtilities.ValidateCheckEnumerableValues(this,"arrayDetallesVidaEnemigo",arrayDetallesVidaEnemigo);

        // The immunity time is checked only when immunity is enabled, so a zero time passes while
        // it is off.
        if(esInmuneDespuesGolpe)
        {
            HelperUtilities.ValidateCheckPositiveValue(this,"tiempoDeInmunidad",tiempoDeInmunidad,false);
        }

        #endregion Validaciones HEALTH ENEMIGO
    }

    #endregion VALIDACION

    [Tooltip("Distancia que te perseguira un enemigo")]
    public float distanciaAggro = 50f;
}


/// <summary>
/// Serializable so that Unity can show and save each level and health pair as an entry in the
/// array.
/// </summary>
[Serializable]
public class DetallesVidaEemigo
{
    public NivelDungeonSO nivelDungeon;
    public int cantidadVidaEnemigo;
}
