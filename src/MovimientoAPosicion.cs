using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(MovimientoAPosicionEvent))]
// Evitar scripts duplicados del mismo tipo dentro de un objeto de Unity
[DisallowMultipleComponent]
public class MovimientoAPosicion : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    // Evento del componente que llama al método MovimientoAPosicion
    private MovimientoAPosicionEvent movimientoAPosicionEvent;

    private void Awake()
    {
        // Cargando Componentes
        rigidbody2D = GetComponent<Rigidbody2D>();
        movimientoAPosicionEvent = GetComponent<MovimientoAPosicionEvent>();
    }

    private void OnEnable()
    {
        // Subscribirse al evento
        movimientoAPosicionEvent.EnMovimientoAPosicion += MovimientoAPosicionEvent_EnMovimientoAPosicion;
    }

    private void OnDisable()
    {
        // Des-subscribirse al evento
        movimientoAPosicionEvent.EnMovimientoAPosicion -= MovimientoAPosicionEvent_EnMovimientoAPosicion;
    }

    // Método llamado del Evento 'movimientoAPosicionEvent', cuando se llama ese evento también manda los argumentos.
    private void MovimientoAPosicionEvent_EnMovimientoAPosicion(MovimientoAPosicionEvent movimientoAPosicionEvent, MovimientoAPosicionArgs movimientoAPosicionArgs)
    {
        // Only target, current position and speed are used here; direction and isRolling in the
        // args are ignored by this component.
        MoverRigidBody(movimientoAPosicionArgs.posicionMovimiento, movimientoAPosicionArgs.posicionActual, movimientoAPosicionArgs.velocidadMovimiento);
    }

    /// <summary>
    /// Each call moves one physics step's worth toward the target. Speed 8 with fixedDeltaTime 0.02
    /// gives 0.16 units, so distance per second holds only at one call per physics step. Converting
    /// to Vector2 drops z, and equal positions normalize to zero, so the body stays put.
    /// </summary>
    private void MoverRigidBody(Vector3 posicionMovimiento, Vector3 posicionActual, float velocidadMovimiento)
    {
        // Direccion del rigidbody
        Vector2 direccion = (posicionMovimiento - posicionActual).normalized;

        // movimiento rigidbody
        rigidbody2D.MovePosition(rigidbody2D.position + direccion * velocidadMovimiento * Time.fixedDeltaTime);

    }
}
