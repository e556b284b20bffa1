/*
 * Event payload carrying the room whose enemies have all been defeated.
 */
using System;

public class EnemigosSalaDerrotadosArgs : EventArgs
{
    public Sala sala;
}
