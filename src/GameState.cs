/// <summary>
/// The states of GameManager's state machine.
/// </summary>
public enum GameState
{
    juegoEmpezado,
    jugandoNivel,
    atacandoEnemigos,
    bossStage,
    atacandoBoss,
    nivelCompletado,
    jugegoGanado,
    juegoPerdido,
    juegoPausado,
    viendoMapaDungeon,
    reiniciarJuego
}
