using System;
using UnityEngine;

[DisallowMultipleComponent]
public class EventoVida : MonoBehaviour
{
    public event Action<EventoVida, EventoVidaArgs> EnVidaCambia;

    /// <summary>
    /// Raised by Vida at Start and on every hit; porcentajeVida goes from 0 to 1.
    /// </summary>
    public void LlamadaEventoVidaCambiada(float porcentajeVida, int cantidadVida)
    {
        EnVidaCambia?.Invoke(this, new EventoVidaArgs() { porcentajeVida = porcentajeVida, cantidadVida = cantidadVida });
    }
}

public class EventoVidaArgs : EventArgs
{
    public float porcentajeVida;
    public int cantidadVida;
}
