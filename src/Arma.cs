/*
 * Mutable runtime state of one weapon, shared by reference and updated in place by firing and
 * reloading.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Arma
{
    public DetallesArmaSO detallesArma;
    public int listaPosicionArma;
    public float tiempoRecargaArma;
    public int municionRestanteEnCargador;
    public int municionRestanteArma;
    public bool isArmaRecargando;
}
