using UnityEngine;

/// <summary>
/// Controla los GameObjects o prefabs de la puerta (DOORS) de la sala.
/// Se le aplica el componente a la propia puerta de la aplicación
/// </summary>
[RequireComponent(typeof(Animator))]
[DisallowMultipleComponent]
public class Puerta : MonoBehaviour
{
    [Space(10)]
    [Header("REFERENCIAS A OBJETO")]

    [Tooltip("Rellenar con el BoxCollider2D en el GameObject DoorCollider")]
    [SerializeField] private BoxCollider2D doorCollider;

    [HideInInspector] public bool esPuertaBossRoom;

    /// <summary>
    /// The BoxCollider2D on this same GameObject. It detects the player while the solid
    /// doorCollider blocks movement.
    /// </summary>
    private BoxCollider2D triggerPuerta;
    private bool estaAbierta = false;
    /// <summary>
    /// Records whether the door was ever opened, so unlocking can replay the open animation.
    /// </summary>
    private bool abiertaAnteriormente = false;

    private Animator animator;

    private void Awake()
    {
        //Desactiva el BoxCollider de la puerta
        doorCollider.enabled = false;

        //Recuperar componente
        animator = GetComponent<Animator>();

        //Recuperar el trigger de la puerta
        triggerPuerta = GetComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Abre la puerta en caso de que el player se chopie contra ella
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The weapon tag also opens the door, so a weapon reaching the trigger opens it before the
        // player arrives.
        if (collision.tag == "Player" || collision.tag == "playerWeapon")
        {
            AbrirPuerta();
        }
    }

    /// <summary>
    /// Re-applies the stored state, because the Animator can lose its parameters when the object is
    /// disabled and enabled again.
    /// </summary>
    private void OnEnable()
    {
        //Establece el parámetro de abierto de la puerta en false
        animator.SetBool(Settings.open, estaAbierta);
    }

    /// <summary>
    /// Abre la puerta oculta tras el TileMap y la animación que tiene
    /// </summary>
    public void AbrirPuerta()
    {
        //Si la puerta no está abierta
        if (!estaAbierta)
        {
            //Se abre ya que no lo estaba ya
            estaAbierta = true;

            // This flag is never reset, so DesbloquearPuerta can reopen the door after any lock.
            abiertaAnteriormente = true;

            //Desactiva el boxcollider que no sale para el player
            doorCollider.enabled = false;

            //Desactiva el trigger de la puerta
            triggerPuerta.enabled = false;

            //Abre la puerta a través del animator
            animator.SetBool(Settings.open, true);
        }
    }

    /// <summary>
    /// Cierra la puerta
    /// </summary>
    public void CerrarPuerta()
    {
        // Unlike AbrirPuerta, there is no guard, so this always applies even if the door is
        // already closed.
        estaAbierta = false;

        //Activar el boxcollider, para evitar al player la huida
        doorCollider.enabled = true;

        //Desactivar el trigger de la puerta
        triggerPuerta.enabled = false;

        animator.SetBool(Settings.open, false);
    }

    /// <summary>
    /// Desploquea la puerta para que puedan haber entradas y salidas de la sala
    /// </summary>
    public void DesbloquearPuerta()
    {
        //desactivar el boxcollider
        doorCollider.enabled = false;

        //activar el trigger de la puerta
        triggerPuerta.enabled = true;

        // si la puerta fué abierta anterioremente entonces alternará la animación entre cerrar y abrir para forzar una animación
        if (abiertaAnteriormente)
        {
            //establece la puerta como cerrada para poder volver a abrirla
            estaAbierta = false;
            // estaAbierta is cleared first, because AbrirPuerta does nothing on a door it thinks
            // is already open.
            AbrirPuerta();
        }
    }

    /// <summary>
    /// Se comprueba en la edición del editor que esté el doorCollider si no el mensaje debe seguir
    /// </summary>
    private void OnValidate()
    {
        HelperUtilities.ValidateCheckNullValue(this, "doorCollider", doorCollider);
    }
}
