/*
 * Payload for EnSetArmaActiva: the weapon being made active.
 */
using System;

public class SetArmaActivaEventArgs : EventArgs
{
    public Arma arma;
}
