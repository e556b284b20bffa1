/*
 * Reload request payload: the target weapon and the percent of maximum ammo to add.
 */
using System;

public class RecargarArmaEventArgs : EventArgs
{
    public Arma arma;
    public int porcentajeTotalMunicionArma;
}
