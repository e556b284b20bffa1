using System;
using UnityEngine;

[DisallowMultipleComponent]
public class EventoDestruccion : MonoBehaviour
{

    public event Action<EventoDestruccion, EventoDestruccionArgs> EnDestruccion;

    /// <summary>
    /// With no subscribers, the call does nothing. Each call creates a new args instance.
    /// </summary>
    public void LlamadaEventoDestruccion(bool personajeMuerto)
    {
       // Llama el evento destruccion
        EnDestruccion?.Invoke(this, new EventoDestruccionArgs() { personajeMuerto = personajeMuerto });
    }
}


public class EventoDestruccionArgs : EventArgs
{
    /// <summary>
    /// true si el nivel es el personaje y ha fallecido.
    /// </summary>
    public bool personajeMuerto;
}
