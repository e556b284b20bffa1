using UnityEngine;

/// <summary>
/// Esta clase hace la animacion de movimiento y el idle de los enemigos
/// </summary>
[RequireComponent(typeof(Enemigo))]
[DisallowMultipleComponent]
public class AnimarEnemigo : MonoBehaviour
{
    private Enemigo enemigo;

    /// <summary>
    /// Awake runs before OnEnable, so enemigo is already set when the events are subscribed below.
    /// </summary>
    private void Awake()
    {
        enemigo = GetComponent<Enemigo>();
    }

    private void OnEnable()
    {
        // Every handler added here is removed in OnDisable, so a disabled enemy stops reacting to
        // events and never gets a second copy when it is re-enabled.
        enemigo.movimientoAPosicionEvent.EnMovimientoAPosicion += MovimientoAPosicionEvent_EnMovimientoAPosicion;

        enemigo.idleEvent.EnIdle += IdleEvent_EnIdle;
    }

    private void OnDisable()
    {
        enemigo.movimientoAPosicionEvent.EnMovimientoAPosicion -= MovimientoAPosicionEvent_EnMovimientoAPosicion;

        enemigo.idleEvent.EnIdle -= IdleEvent_EnIdle;
    }

    /// <summary>
    /// Only Right or Left is chosen. An enemy at exactly the player's x faces left. Aim is set
    /// before the moving flags.
    /// </summary>
    private void MovimientoAPosicionEvent_EnMovimientoAPosicion(MovimientoAPosicionEvent movimientoAPosicionEvent,MovimientoAPosicionArgs movimientoAPosicionArgs)
    {
        // Establece el parámetro de animación para cambiar a la animación de movimiento.
        if (enemigo.transform.position.x < GameManager.Instance.GetPersonaje().transform.position.x)
        {
            SetParametrosAnimacionAimArma(DireccionAim.Right);
        }
        else
        {
            SetParametrosAnimacionAimArma(DireccionAim.Left);
        }

        SetParametrosAnimacionMovimiento();
    }

    private void IdleEvent_EnIdle(IdleEvent idleEvent)
    {
        // Establece el parámetro de animación para cambiar a la animación idle
        SetParametrosAnimacionIdle();
    }

    /// <summary>
    /// Establece todos los valores de aim en falsos.
    /// </summary>
    void InicializarParametrosAnimacionAim()
    {
        enemigo.animator.SetBool(Settings.aimUp, false);
        enemigo.animator.SetBool(Settings.aimUpRight, false);
        enemigo.animator.SetBool(Settings.aimUpLeft, false);
        enemigo.animator.SetBool(Settings.aimRight, false);
        enemigo.animator.SetBool(Settings.aimLeft, false);
        enemigo.animator.SetBool(Settings.aimDown, false);
    }

    /// <summary>
    /// Establece los parametros para la animacion por el movimiento.
    /// </summary>
    void SetParametrosAnimacionMovimiento()
    {
        // isIdle and isMoving are always written as an opposite pair, here and in the idle method.
        enemigo.animator.SetBool(Settings.isIdle, false);
        enemigo.animator.SetBool(Settings.isMoving, true);
    }

    /// <summary>
    /// Establece los parametros para la animacion Idle.
    /// </summary>
    void SetParametrosAnimacionIdle()
    {
        enemigo.animator.SetBool(Settings.isMoving, false);
        enemigo.animator.SetBool(Settings.isIdle, true);
    }
    /// <summary>
    /// Establece los parametros para la animacion por el aim del arma del enemigo.
    /// </summary>
    /// <param name="direcionAim"> Que direccion de Aim para establecer</param>
    void SetParametrosAnimacionAimArma(DireccionAim direcionAim)
    {
        // All aim flags are cleared first so that only one direction is true. Otherwise the
        // previous direction would stay set next to the new one.
        InicializarParametrosAnimacionAim();

        // A direction without a case here leaves every aim flag false.
        switch (direcionAim)
        {
            case DireccionAim.Up:
                enemigo.animator.SetBool(Settings.aimUp, true);
                break;

            case DireccionAim.UpRight:
                enemigo.animator.SetBool(Settings.aimUpRight, true);
                break;

            case DireccionAim.UpLeft:
                enemigo.animator.SetBool(Settings.aimUpLeft, true);
                break;

            case DireccionAim.Right:
                enemigo.animator.SetBool(Settings.aimRight, true);
                break;

            case DireccionAim.Left:
                enemigo.animator.SetBool(Settings.aimLeft, true);
                break;

            case DireccionAim.Down:
                enemigo.animator.SetBool(Settings.aimDown, true);
                break;
        }
    }
}
