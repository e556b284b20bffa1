/*
 * Requests a reload: LlamarRecargaArmaEvent raises EnRcargaArma with the weapon and a percentage
 * of the maximum ammo to add, where 0 adds none.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class RecargarArmaEvent : MonoBehaviour
{
    public event Action<RecargarArmaEvent, RecargarArmaEventArgs> EnRcargaArma;

    public void LlamarRecargaArmaEvent(Arma arma, int porcentajeTotalMunicionArma)
    {
        EnRcargaArma?.Invoke(this, new RecargarArmaEventArgs() { arma = arma, porcentajeTotalMunicionArma = porcentajeTotalMunicionArma});
    }
}
