/*
 * Component that raises EnMovimientoPorVelocidad with a new args object holding direction and
 * speed; when nothing is subscribed it neither allocates nor raises.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class MovimientoPorVelocidadEvent : MonoBehaviour
{
    public event Action<MovimientoPorVelocidadEvent, MovimientoPorVelocidadArgs> EnMovimientoPorVelocidad;

    public void LlamadaMovimientoPorVelocidadEvent(Vector2 direccionMovimiento, float velociadMovimiento)
    {
        if (EnMovimientoPorVelocidad != null)
        {
            EnMovimientoPorVelocidad(this, new MovimientoPorVelocidadArgs() { direccionMovimiento=direccionMovimiento, velocidadMovimiento=velociadMovimiento});
        }
    }

}
