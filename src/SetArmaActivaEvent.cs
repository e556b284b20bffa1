/*
 * Announces a weapon switch. Both ArmaActiva and RecargarArma react to the Arma passed to
 * LlamadaSetArmaActivaEvent.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class SetArmaActivaEvent : MonoBehaviour
{
    public event Action<SetArmaActivaEvent, SetArmaActivaEventArgs> EnSetArmaActiva;

    public void LlamadaSetArmaActivaEvent(Arma arma)
    {
        EnSetArmaActiva?.Invoke(this, new SetArmaActivaEventArgs() { arma = arma});
    }
}
