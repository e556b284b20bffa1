/*
 * Payload for EnArmaDisparada: the weapon that just fired.
 */
using System;

public class ArmaDisparadaEventArgs : EventArgs
{
    public Arma arma;
}
