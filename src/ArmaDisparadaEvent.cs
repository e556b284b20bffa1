/*
 * Announces a completed shot: DispararArma calls LlamadaEnArmaDisparada, passing the fired Arma,
 * after spawning the projectiles and updating the ammo.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class ArmaDisparadaEvent : MonoBehaviour
{
    public event Action<ArmaDisparadaEvent, ArmaDisparadaEventArgs> EnArmaDisparada;

    public void LlamadaEnArmaDisparada(Arma arma)
    {
        EnArmaDisparada?.Invoke(this, new ArmaDisparadaEventArgs() { arma = arma});
    }
}
