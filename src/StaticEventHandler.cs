/*
 * Static publish points for two game-wide events; each Llamada method wraps the room in its args
 * object and invokes the event, doing nothing when no handler is subscribed.
 */
using System;

public static class StaticEventHandler
{
    // EVENTO SALA CAMBIADA
    public static event Action<SalaCambiadaEventArgs> EnSalaCambiada;

    public static void LlamadaSalaCambiada(Sala sala)
    {
        EnSalaCambiada?.Invoke(new SalaCambiadaEventArgs() { sala = sala });
    }

    // EVENTO ENEMIGOS SALA DERROTADOS
    public static event Action<EnemigosSalaDerrotadosArgs> EnEnemigosSalaDerrotados;

    public static void LlamadaEnemigosSalaDerrotadosEvent(Sala sala)
    {
        EnEnemigosSalaDerrotados?.Invoke(new EnemigosSalaDerrotadosArgs() { sala = sala });
    }
}
