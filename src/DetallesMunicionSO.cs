/*
 * Per-type ammunition settings, created as an asset from the Create menu. DispararArma reads the
 * spawn count, the spawn interval, the speed range and the prefab array to spawn projectiles. It
 * then hands the whole asset to each projectile's InicializarMunicion.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DetallesMunicion_", menuName = "Scriptable Objects/Armas/Detalles Municiom")]
public class DetallesMunicionSO : ScriptableObject
{
    [Space(10)]
    [Header("DETALLES BASICOS MUNICION")]
    [Tooltip("Nombre de la municion")]
    public string nombreMunicion;
    public bool esMunicionPersonaje = false;


    [Space(10)]
    [Header("SPRITE MUNICION, PREFAB & MATERIALES")]
    [Tooltip("Sprite usado para la municion")]
    public Sprite spriteMunicion;
    /// <summary>
    /// Each projectile picks one entry at random, so the array needs at least one prefab. Each
    /// prefab also needs an IDisparable component, because the pooled result is cast to that
    /// interface.
    /// </summary>
    [Tooltip("Rellenar con el prefab usado para la municion. Si se especifican varios Prefabs, entonces se seleccionaráun prefab aleatorio del array. Puede ser un atron")]
    public GameObject[] arrayPrefabMunicion;
    [Tooltip("El material que se utilizará para la municion")]
    public Material materialMunicion;
    [Tooltip("Si la municion tiene tiempo de carga, especificar lo que se mostrara mientras lo hace")]
    public Material materialCargaMunicion;

    [Space(10)]
    [Header("DETALLES DISPERSION MUNICION")]
    [Tooltip("Dispersoion minima en angulos  A mayor dispersion, menor precision. El valor total será un aleatorio entre el minimo y el máimo")]
    public float minDispersionMunicion = 0.0f;
    [Tooltip("Dispersoion máxima en angulos  A mayor dispersion, menor precision. El valor total será un aleatorio entre el minimo y el máimo")]
    public float maxDispersionMunicion = 0.0f;
    /// <summary>
    /// The spawn interval is drawn once per shot and applied between projectiles only when more
    /// than one spawns. A single projectile uses 0.
    /// </summary>
    [Tooltip("Intervalo minimo Spawn Municion. El valor total será un aleatorio entre el minimo y el máimo.")]
    public float minIntervaloSpawnMunicion = 0f;
    [Tooltip("Intervalo maximo Spawn Municion. El valor total será un aleatorio entre el minimo y el máimo.")]
    public float maxIntervaloSpawnMunicion = 0f;

    [Space(10)]
    [Header("DETALLES TRAZO MUNICION")]
    [Tooltip("Selecciona si se requiere o no un trazo. Si se selecciona que si, se debera rellenar el resto de valores")]
    public bool esTrazoMunicion = false;
    [Tooltip("Material del trazo")]
    public Material materialTrazoMunicion;
    /// <summary>
    /// The Range attribute limits inspector editing of both trail widths to values from 0 to 1.
    /// </summary>
    [Tooltip("Ancho inicial del trazo")]
    [Range(0, 1)]
    public float anchoInicialTrazoMunicion = 0f;
    [Tooltip("Ancho final del trazo")]
    [Range(0, 1)]
    public float anchoFinalTrazoMunicion = 0f;
    [Tooltip("Si el arma se debe cargar antes de disparar, se esstablece el tiempo de carga en segundos antes del disparo")]
    public float tiempoCargaMunicion = 0.1f;

    [Space(10)]
    [Header("PARAMETROS BASE DE MUNICION")]
    [Tooltip("El daño que hace cada municion")]
    public int danoMunicion = 1;
    /// <summary>
    /// DispararArma draws each projectile's speed with the float Random.Range, which includes both
    /// ends. Equal minimum and maximum values, such as 20 and 20, give a fixed speed.
    /// </summary>
    [Tooltip("La velocidad minima de la municion - V Será un valor entre el minimo y el máximo")]
    public float minVelocidadMunicion = 20f;
    [Tooltip("La velocidad maxima de la municion")]
    public float maxVelocidadMunicion = 20f;
    [Tooltip("El ranfo de la municion (o del patrón) en units de Unity")]
    public float rangoMunicion = 20f;
    [Tooltip("La velocidad de rotacion de la bala en grados por segundo")]
    public float velocidadRotacionMunicion = 1f;

    [Space(10)]
    [Header("DETALLES SPAWN MUNICION")]
    [Tooltip("Numero minimo de municion que aparece en un disparo. El valor total será un aleatorio entre el minimo y el máimo.")]
    public int minCantidadSpawnMunicion = 1;
    [Tooltip("Numero Máximo de municion que aparece en un disparo. El valor total será un aleatorio entre el minimo y el máimo.")]
    public int maxCantidadSpawnMunicion = 1;
    [Tooltip("Duracion del trazo")]
    public float tiempoTrazoMunicion = 3f;
}
