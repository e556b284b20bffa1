/*
 * Component that raises EnMovimientoAPosicion, packing target, current position, speed, direction
 * and roll flag into a new MovimientoAPosicionArgs for each call.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class MovimientoAPosicionEvent : MonoBehaviour
{
    public event Action<MovimientoAPosicionEvent, MovimientoAPosicionArgs> EnMovimientoAPosicion;

    /// <summary>
    /// isRolling defaults to false, so callers that omit it report plain movement; with no
    /// subscribers no args are built.
    /// </summary>
    public void LlamadaMovimientoAPosicionEvent(Vector3 posicionMovimiento, Vector3 posicionActual, float velocidadMovimiento, Vector2 direccionMovimiento,bool isRolling=false)
    {
        if (EnMovimientoAPosicion != null)
        {
            EnMovimientoAPosicion(this, new MovimientoAPosicionArgs()
            {
                posicionMovimiento = posicionMovimiento,
                posicionActual = posicionActual,
                velocidadMovimiento = velocidadMovimiento,
                direccionMovimiento=direccionMovimiento,
                isRolling = isRolling
            });
        }
    }
}
