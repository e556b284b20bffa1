/*
 * Carries the trigger and aim state to DispararArma. LlamadaEnDisparoArma wraps its arguments in a
 * new DispararArmaEventArgs and invokes EnDisparoArma synchronously, or does nothing when no
 * handler is subscribed.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class DispararArmaEvent : MonoBehaviour
{
    public event Action<DispararArmaEvent, DispararArmaEventArgs> EnDisparoArma;

    public void LlamadaEnDisparoArma(
        bool disparar, 
        bool dispararFrameAnterior, 
        DireccionAim direccionAim, 
        float anguloAim, 
        float anguloAimArma,
        Vector3 vectorDireccionAimArma
        )
    {
        EnDisparoArma?.Invoke(this, new DispararArmaEventArgs() {
            disparar = disparar, 
            dispararFrameAnterior = dispararFrameAnterior, 
            direccionAim = direccionAim, 
            anguloAim = anguloAim,
            anguloAimArma = anguloAimArma,
            vectorDireccionAimArma = vectorDireccionAimArma
        });
    }
}
