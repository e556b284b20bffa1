/*
 * Asset holding movement tuning: a minimum and maximum move speed plus roll speed, distance and
 * cooldown. GetVelocidadMovimiento picks the speed each caller gets.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DetallesMovimiento_", menuName = "Scriptable Objects/Movimiento/DetallesMovimiento")]
public class DetallesMovimientoSO : ScriptableObject
{
    [Space(10)]
    [Header("DETALLES MOVIMIENTO")]

    [Tooltip("La velocidad Máxima de movimiento. El método GetVelocidadMovimiento calcula un valor aleatorio entre el minimo y el máximo")]
    public float minVelocidadMovimiento = 8f;

    [Tooltip("La velocidad  Máxima de movimiento. El método GetVelocidadMovimiento calcula un valor aleatorio entre el minimo y el máximo")]
    public float maxVelocidadMovimiento = 8f;

    [Tooltip("Velocidad del 'dogeRoll'")]
    public float velocidadRoll;
    [Tooltip("Distancia del 'dogeRoll'")]
    public float distanciaRoll;
    [Tooltip("Enfriamiento del 'dogeRoll'")]
    public float enfriamientoRoll;

    public float GetVelocidadMovimiento()
    {
        // Exact equality skips the random draw; with the defaults 8 and 8 the result is always 8,
        // while 6 and 10 give some value from 6 to 10.
        if (minVelocidadMovimiento == maxVelocidadMovimiento)
        {
            return minVelocidadMovimiento;
        }
        else
        {
            // Random.Range() en flotantes, para que incluya el máximo y el mínimo
            return Random.Range(minVelocidadMovimiento, maxVelocidadMovimiento);
        }
    }
}
