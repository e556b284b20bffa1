/*
 * Event payload for velocity movement: a direction and a speed.
 */
using System;
using UnityEngine;

public class MovimientoPorVelocidadArgs : EventArgs
{
    public Vector2 direccionMovimiento;
    public float velocidadMovimiento;

}
