/*
 * Announces a finished reload: RecargarArma calls LlamadaEnArmaRecargada once the magazine is
 * refilled and the reload flag is cleared.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class ArmaRecargadaEvent : MonoBehaviour
{
    public event Action<ArmaRecargadaEvent, ArmaRecargadaEventArgs> EnArmaRecargada;

    public void LlamadaEnArmaRecargada(Arma arma)
    {
        EnArmaRecargada?.Invoke(this, new ArmaRecargadaEventArgs() {arma = arma});
    }
}
