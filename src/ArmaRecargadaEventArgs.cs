/*
 * Payload for EnArmaRecargada: the weapon whose reload just completed.
 */
using System;

public class ArmaRecargadaEventArgs : EventArgs
{
    public Arma arma;
}
