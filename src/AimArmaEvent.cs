/*
 * Relays aim updates: LlamadaAimArmaEvent packs its four arguments into a new AimArmaEventArgs and
 * invokes EnArmaAim synchronously, and it does nothing when no handler is subscribed.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class AimArmaEvent : MonoBehaviour
{
    public event Action<AimArmaEvent, AimArmaEventArgs> EnArmaAim;

    public void LlamadaAimArmaEvent(DireccionAim direccionAim, float anguloAim, float anguloApuntadoArma, Vector3 vectorDireccionAimArma)
    {
        EnArmaAim?.Invoke(this, new AimArmaEventArgs() { direccionAim = direccionAim, anguloAim = anguloAim, anguloApuntadoArma = anguloApuntadoArma, vectorDireccionAimArma = vectorDireccionAimArma});
    }
}
