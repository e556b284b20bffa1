using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(IdleEvent))]
// Evitar scripts duplicados del mismo tipo dentro de un objeto de Unity
[DisallowMultipleComponent]
public class Idle : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    private IdleEvent idleEvent;

    private void Awake()
    {
        // Cargando Componentes
        rigidbody2D = GetComponent<Rigidbody2D>();
        idleEvent = GetComponent<IdleEvent>();
    }

    private void OnEnable()
    {
        // Subscribirse al evento 'enIdle'
        idleEvent.EnIdle += IdleEvent_EnIdle;
    }

    private void OnDisable()
    {
        // Des-subscribirse al evento 'enIdle'
        idleEvent.EnIdle -= IdleEvent_EnIdle;
    }

    /// <summary>
    /// Idle stops the body at once: velocity is set to zero rather than eased down, so any speed
    /// set earlier is dropped.
    /// </summary>
    private void IdleEvent_EnIdle(IdleEvent idleEvent)
    {
        MoverRigidBody();
    }

    private void MoverRigidBody()
    {
        rigidbody2D.velocity = Vector2.zero;
    }
}
