using System;
using UnityEngine;

public class MovimientoAPosicionArgs : EventArgs {
    // En este caso la posición a la que se va hacer el movimiento, el personaje de ejemplo va a ir a donde se indique el ratón del PC con un movimiento '2D'

    public Vector3 posicionMovimiento;

    // Nos indica la posición en la que se encuentra el personaje.
    public Vector3 posicionActual;
    public float velocidadMovimiento;
    /// <summary>
    /// AnimarPersonaje reads this to pick the roll direction; MovimientoAPosicion ignores it.
    /// </summary>
    public Vector2 direccionMovimiento;
    public bool isRolling;

}
