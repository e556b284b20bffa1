/*
 * One row of per-level enemy spawn settings for a room template. Sala finds the row whose
 * nivelDungeon equals the current level and draws the room's total enemy count from the min/max
 * pair. A drawn count of zero marks the room as clear when it is built.
 */
using UnityEngine;

[System.Serializable]
public class ParametrosSpawnEnemigosSala
{
    [Tooltip("Define el nivel de la dangeon para decirle a la sala cuantos enemigos se van a spawnear")]
    public NivelDungeonSO nivelDungeon;

    [Tooltip("Numero Minimo de enemigos que spawnearan e la sala para este nivel. El numero actual será un valor aleatorio entre el minimo y el maximo")]
    public int minTotalEnemigosASpawnear;

    /// <summary>
    /// Used as the exclusive upper bound of integer Random.Range, so 2 and 5 give 2, 3 or 4; equal
    /// values give that value.
    /// </summary>
    [Tooltip("Numero Máximo de enemigos que spawnearan e la sala para este nivel. El numero actual será un valor aleatorio entre el minimo y el maximo")]
    public int maxTotalEnemigosASpawnear;

    [Tooltip("Numero minimo de Enemigos Actuales que spawnean en un nivel de salas")]
    public int minEnemigosActuales;

    [Tooltip("Numero Maximo de Enemigos Actuales que spawnean en un nivel de salas")]
    public int maxEnemigosActuales;

    [Tooltip("Intervalo MINIMO entre spawn de enemigos en segundos para este nivel de dungeon")]
    public int minIntervaloSpawn;

    [Tooltip("Intervalo MAXIMO entre spawn de enemigos en segundos para este nivel de dungeon")]
    public int maxIntervaloSpawn;
}
