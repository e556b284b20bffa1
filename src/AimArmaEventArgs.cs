/*
 * Aim data carried by EnArmaAim: the direction, the angles and the aim vector.
 */
using System;
using UnityEngine;

public class AimArmaEventArgs : EventArgs
{
    public DireccionAim direccionAim;
    public float anguloAim = 0f;
    public float anguloApuntadoArma;
    public Vector3 vectorDireccionAimArma;
}
