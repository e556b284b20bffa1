/*
 * Event payload carrying the room passed to the room-changed event.
 */
using System;

public class SalaCambiadaEventArgs : EventArgs
{
    public Sala sala;
}
