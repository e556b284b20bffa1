using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(MovimientoPorVelocidadEvent))]
// Evitar scripts duplicados del mismo tipo dentro de un objeto de Unity
[DisallowMultipleComponent]
public class MovimientoPorVelocidad : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    // Evento del componente que llama al método MovimientoPorVelocidad
    private MovimientoPorVelocidadEvent movimientoPorVelocidadEvent;

    private void Awake()
    {
        // Cargando Components
        rigidbody2D = GetComponent<Rigidbody2D>();
        movimientoPorVelocidadEvent = GetComponent<MovimientoPorVelocidadEvent>();
    }

    private void OnEnable()
    {
        // Subscribirse al evento
        movimientoPorVelocidadEvent.EnMovimientoPorVelocidad += MovimientoPorVelocidadEvent_EnMovimientoPorVelocidad;
    }

    private void OnDisable()
    {
        // Des-subscribirse al evento
        movimientoPorVelocidadEvent.EnMovimientoPorVelocidad -= MovimientoPorVelocidadEvent_EnMovimientoPorVelocidad;
    }

    // Método llamado del Evento 'movimientoPorVelocidadEvent', cuando se llama ese evento también manda los argumentos.
    private void MovimientoPorVelocidadEvent_EnMovimientoPorVelocidad(MovimientoPorVelocidadEvent movimientoPorVelocidadEvent, MovimientoPorVelocidadArgs movimientoPorVelocidadArgs)
    {
        // Only direction and speed are passed on. No fixedDeltaTime is applied, because physics
        // integrates velocity itself.
        MoverRigidBody(movimientoPorVelocidadArgs.direccionMovimiento, movimientoPorVelocidadArgs.velocidadMovimiento);
    }

    /// <summary>
    /// Velocity is overwritten, not added to. The direction is not normalized here, so its length
    /// scales the speed: (1, 1) at speed 8 gives about 11.3.
    /// </summary>
    private void MoverRigidBody(Vector2 direccionMovimiento, float velocidadMovimiento)
    {
        rigidbody2D.velocity = direccionMovimiento * velocidadMovimiento;
    }
}
