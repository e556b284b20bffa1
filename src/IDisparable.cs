using UnityEngine;

/// <summary>
/// Anything the pool hands out as ammunition: DispararArma initialises it right after taking it
/// from the pool.
/// </summary>
public interface IDisparable
{
    void InicializarMunicion(DetallesMunicionSO detallesMunicion, float anguloAim, float anguloAimArma, float velocidadMunicion, Vector3 vectorDireccionAimArma, bool overrideMovimientoMunicion = false);

    GameObject GetGameObject();
}
