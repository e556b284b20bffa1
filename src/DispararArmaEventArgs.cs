/*
 * Trigger state plus aim data handed to DispararArma for one fire request.
 */
using System;
using UnityEngine;

public class DispararArmaEventArgs : EventArgs
{
    public bool disparar;
    public bool dispararFrameAnterior;

    public DireccionAim direccionAim;
    public float anguloAim;
    public float anguloAimArma;
    public Vector3 vectorDireccionAimArma;
}
