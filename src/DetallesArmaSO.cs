/*
 * Per-type weapon settings, created as an asset from the Create menu. Per-instance state such as
 * ammo counts lives in Arma, which refers to this asset through detallesArma.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DetallesArma_", menuName = "Scriptable Objects/Armas/Detalles Arma")]
public class DetallesArmaSO : ScriptableObject
{
    [Space(10)]
    [Header("DETALLES BASE ARMA")]
    [Tooltip("Nombre del Arma")]
    public string nombreArma;
    /// <summary>
    /// ArmaActiva reads the first physics shape of this sprite to rebuild the weapon collider.
    /// </summary>
    [Tooltip("El sprite para el arma. Debe tener \'generate physics shape encendido ")]
    public Sprite spriteArma;
    [Space(10)]
    [Header("CONFIGURACION ARMA")]
    [Tooltip("Posicion de disparo arma - el offset de al posicion de disparo")]
    public Vector3 posicionDisparoArma;
    [Tooltip("Municion Actual del Arma")]
    public DetallesMunicionSO municionActualArma;

    [Space(10)]
    [Header("VALORES OPERAIVOS ARMA")]
    [Tooltip("Selecciona si el arma tiene municion infinita")]
    public bool tieneMunicionInfinita = false;

    [Tooltip("Selecciona si el arma tiene cpacidad infinita")]
    public bool capacidadCargadorInfinita = false;

    /// <summary>
    /// Seeds DispararArma's pre-charge timer, which only counts down while the trigger stays held.
    /// A value of 0 lets the weapon fire on the first held frame.
    /// </summary>
    [Tooltip("Tiempo Carga arma - Tiempo que tarda un arma en disparar desde que se pulsa el boton de disparo")]
    public float tiempoCargaArma;
    [Tooltip("Tiempo Recarga Arma")]
    public float tiempoRecargaArma;

    [Tooltip("Capacidad del cargador o disparos antes de recargar")]
    public int capacidadCargadorArma = 6;
    [Tooltip("Ccantidad de municion que podremos tener")]
    public int cantidadMaximaMunicion = 100;
    /// <summary>
    /// Seconds of cooldown set after each shot. Update counts it down, so 0.2 allows at most one
    /// trigger pull's burst every 0.2 seconds.
    /// </summary>
    [Tooltip("Cadencia de disparo del arma - 0.5 = 5 disparos por segindo (un disparo cada 0.2 segundos)")]
    public float cadenciaDisparoArma = 0.2f;
}
