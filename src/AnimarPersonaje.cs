/*
 * Turns the character's idle, aim, velocity-move and move-to-position events into Animator bool
 * parameters on the animator reached through Personaje. Each handler first resets a group of
 * related flags (the aim group, the roll group or both) and then sets only the flag that applies,
 * so at most one flag of each reset group is true afterwards. Handlers are subscribed in OnEnable
 * and removed in OnDisable, relying on Awake having cached personaje first.
 */
using UnityEngine;

[RequireComponent(typeof(Personaje))]
// Evitar scripts duplicados del mismo tipo dentro de un objeto de Unity
[DisallowMultipleComponent]
public class AnimarPersonaje : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; every event source and the animator are reached through it.
    /// </summary>
    private Personaje personaje;

    private void Awake()
    {
        personaje = GetComponent<Personaje>();
    }

    /// <summary>
    /// The handlers added here match those removed in OnDisable, so a disabled component no longer
    /// changes the animator.
    /// </summary>
    private void OnEnable()
    {
        // Subscribirse a los Eventos
        personaje.idleEvent.EnIdle += IdleEvent_EnIdle;
        personaje.aimArmaEvent.EnArmaAim += AimArma_EnAimArma;
        personaje.movimientoPorVelocidadEvent.EnMovimientoPorVelocidad += MovimientoPorVelocidadEvent_EnMovimientoPorVelocidad;
        personaje.movimientoAPosicionEvent.EnMovimientoAPosicion += MovimientoAPosicionEvent_EnMovimientoAPosicion;
    }

    private void OnDisable()
    {
        // Des-Subscribirse a los Eventos
        personaje.idleEvent.EnIdle -= IdleEvent_EnIdle;
        personaje.aimArmaEvent.EnArmaAim -= AimArma_EnAimArma;
        personaje.movimientoPorVelocidadEvent.EnMovimientoPorVelocidad -= MovimientoPorVelocidadEvent_EnMovimientoPorVelocidad;
        personaje.movimientoAPosicionEvent.EnMovimientoAPosicion -= MovimientoAPosicionEvent_EnMovimientoAPosicion;
    }

    private void MovimientoPorVelocidadEvent_EnMovimientoPorVelocidad(MovimientoPorVelocidadEvent movimientoPorVelocidadEvent, MovimientoPorVelocidadArgs movimientoPorVelocidadArgs)
    {
        // Resetting the roll flags here ends any roll animation once normal velocity movement
        // resumes.
        InicializarParametrosAnimacionRoll();
        SetParametrosAnimacionMovimiento();
    }

    private void MovimientoAPosicionEvent_EnMovimientoAPosicion(MovimientoAPosicionEvent movimientoAPosicionEvent, MovimientoAPosicionArgs movimientoAPosicionArgs)
    {
        InicializarParametrosAnimacionAim();                    // Siempre que se utilice los movimientoPosicionEvent es el eje principal del personaje para rotarse en el 'dogeMove'
        InicializarParametrosAnimacionRoll();
        // When the args are not rolling, every aim and roll flag stays false and isMoving/isIdle
        // keep their previous values.
        SetParametrosAnimacionMovimientoAPosicion(movimientoAPosicionArgs);
    }

    private void IdleEvent_EnIdle(IdleEvent idleEvent)
    {
        InicializarParametrosAnimacionRoll();
        SetParametrosAnimacionIdle();
    }

    private void AimArma_EnAimArma(AimArmaEvent aimArmaEvent, AimArmaEventArgs aimArmaEventArgs)
    {
        InicializarParametrosAnimacionAim();
        // Setting the aim flag before resetting the roll flags is harmless because the two groups
        // share no parameter, so an aim event also cancels any roll.
        SetParametrosAnimacionAimArma(aimArmaEventArgs.direccionAim);
        InicializarParametrosAnimacionRoll();
    }

    private void InicializarParametrosAnimacionAim()
    {
        personaje.animator.SetBool(Settings.aimUp, false);
        personaje.animator.SetBool(Settings.aimUpRight, false);
        personaje.animator.SetBool(Settings.aimUpLeft, false);
        personaje.animator.SetBool(Settings.aimRight, false);
        personaje.animator.SetBool(Settings.aimLeft, false);
        personaje.animator.SetBool(Settings.aimDown, false);
    }

    private void InicializarParametrosAnimacionRoll()
    {
        personaje.animator.SetBool(Settings.rollDown, false);
        personaje.animator.SetBool(Settings.rollRight, false);
        personaje.animator.SetBool(Settings.rollLeft, false);
        personaje.animator.SetBool(Settings.rollUp, false);
    }

    private void SetParametrosAnimacionMovimiento()
    {
        personaje.animator.SetBool(Settings.isMoving, true);
        personaje.animator.SetBool(Settings.isIdle, false);
    }

    private void SetParametrosAnimacionMovimientoAPosicion(MovimientoAPosicionArgs movimientoAPosicionArgs)
    {
        // Only a roll changes parameters here; plain movement to a position sets nothing.
        if(movimientoAPosicionArgs.isRolling)
        {
            // The x axis is checked before y, so a diagonal such as (1, 1) picks rollRight, (0,
            // -1) picks rollDown and (0, 0) sets no roll flag.
            if (movimientoAPosicionArgs.direccionMovimiento.x > 0)
            {
                personaje.animator.SetBool(Settings.rollRight, true);
            }
            else if (movimientoAPosicionArgs.direccionMovimiento.x < 0)
            {
                personaje.animator.SetBool(Settings.rollLeft, true);
            }
            else if (movimientoAPosicionArgs.direccionMovimiento.y > 0)
            {
                personaje.animator.SetBool(Settings.rollUp, true);
            }
            else if (movimientoAPosicionArgs.direccionMovimiento.y < 0)
            {
                personaje.animator.SetBool(Settings.rollDown, true);
            }
        }
        
    }

    private void SetParametrosAnimacionIdle()
    {
        personaje.animator.SetBool(Settings.isMoving, false);
        personaje.animator.SetBool(Settings.isIdle, true);
    }

    private void SetParametrosAnimacionAimArma(DireccionAim direccionAim)
    {
        // An unlisted direction falls to default and leaves every aim flag false, as the caller
        // has just reset them.
        switch (direccionAim)
        {
            case DireccionAim.Up:
                personaje.animator.SetBool(Settings.aimUp, true);
                break;

            case DireccionAim.UpRight:
                personaje.animator.SetBool(Settings.aimUpRight, true);
                break;

            case DireccionAim.UpLeft:
                personaje.animator.SetBool(Settings.aimUpLeft, true);
                break;

            case DireccionAim.Right:
                personaje.animator.SetBool(Settings.aimRight, true);
                break;

            case DireccionAim.Left:
                personaje.animator.SetBool(Settings.aimLeft, true);
                break;

            case DireccionAim.Down:
                personaje.animator.SetBool(Settings.aimDown, true);
                break;
            default:
                break;

        }
    }
}
