/*
 * Spawns a room's enemies when the player enters it and reports when they are all gone. The
 * room-changed handler resets the counters, skips corridors, entrances and cleared rooms, reads
 * the count and spawn parameters for the current level, locks the doors and starts a coroutine
 * that drip-feeds enemies under a concurrency cap. Each enemy's destruction lowers the alive
 * count; once all are spawned and none remain, the room is marked clear, the doors reopen and the
 * enemies-defeated event lets GameManager check for level completion. GameManager is switched to
 * an attacking state meanwhile and back afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class SpawnerEnemigos : SingletonMonoBehaviour<SpawnerEnemigos>
{
    /// <summary>
    /// Per-room counters, reset on each room change: total to spawn, currently alive, spawned so
    /// far, and the alive cap that pauses spawning.
    /// </summary>
    private int enemigosASpawnear;
    private int contadorEnemigosActuales;
    private int enemigosSpawneadosHastaAhora;
    private int maxNumeroSpawnEnemigosConcurrentes;
    private Sala salaActual;
    private ParametrosSpawnEnemigosSala parametrosSpawnEnemigosSala;

    private void OnEnable()
    {
        StaticEventHandler.EnSalaCambiada += StaticEventHandler_EnSalaCambiada;
    }

    private void OnDisable()
    {
        StaticEventHandler.EnSalaCambiada -= StaticEventHandler_EnSalaCambiada;
    }

    // Manejo de los eventos en la sala
    private void StaticEventHandler_EnSalaCambiada(SalaCambiadaEventArgs salaCambiadaEventArgs)
    {
        enemigosSpawneadosHastaAhora = 0;
        contadorEnemigosActuales = 0;
        salaActual = salaCambiadaEventArgs.sala;

        // REVISAR SI ES PASILLO NEGRO O PASILLO O ENTRADA
        if (salaActual.tipoNodoSala.esPasilloEW || salaActual.tipoNodoSala.esPasillo || salaActual.tipoNodoSala.esEntrada) return;

        // REVISAR SI LA SALA ESTÁ LIMPIA DE ENEMIGOS
        if (salaActual.estaLimpiaDeEnemigos) return;

        enemigosASpawnear = salaActual.GetNumeroDeEnemigosQueSpawnear(GameManager.Instance.GetNivelActual());

        parametrosSpawnEnemigosSala = salaActual.GetParametrosSpawnEnemigosSala(GameManager.Instance.GetNivelActual());

        // A room whose level settings ask for no enemies is marked clear at once and its doors are
        // never locked.
        if (enemigosASpawnear == 0)
        {
            salaActual.estaLimpiaDeEnemigos = true;
            return;
        }

        // NUMERO MAXIMO DE ENEMIGOS CONCURRENTES
        maxNumeroSpawnEnemigosConcurrentes = GetEnemigosActuales();

        // BLOQUEAMOS LAS PUERTAS PARA NO DEJAR SALIR
        salaActual.salaInstanciada.BloquearPuertas();

        // SPAWNED ENEMIGOS
        SpawnearEnemigos();
    }

    private void SpawnearEnemigos()
    {
        // ESTADO DE JUEGO ATACANDO A LOS ENEMIGOS
        if (GameManager.Instance.gameState == GameState.bossStage)
        {
            GameManager.Instance.gameStateAnterior = GameState.bossStage;
            GameManager.Instance.gameState = GameState.atacandoBoss;
        }
        else if (GameManager.Instance.gameState == GameState.jugandoNivel)
        {
            GameManager.Instance.gameStateAnterior = GameState.jugandoNivel;
            GameManager.Instance.gameState = GameState.atacandoEnemigos;
        }

        StartCoroutine(RutinaSpawnEnemigos());
    }

    private IEnumerator RutinaSpawnEnemigos()
    {

        Grid grid = salaActual.salaInstanciada.grid;

        ObjetosSpawneablesAleatorios<DetallesEnemigoSO> enemigoAleatorioHelperClass = new ObjetosSpawneablesAleatorios<DetallesEnemigoSO>(salaActual.listaEnemigosPorNivel);

        // With no spawn positions, the coroutine ends without spawning.
        if (salaActual.spawnPositionArray.Length > 0)
        {
            for (int i = 0; i < enemigosASpawnear; i++)
            {
                // Waits frame by frame until a destruction brings the alive count below the cap.
                while (contadorEnemigosActuales >= maxNumeroSpawnEnemigosConcurrentes)
                {
                    yield return null;
                }

                Vector3Int posicionEnemigoSpawn = (Vector3Int)salaActual.spawnPositionArray[Random.Range(0, salaActual.spawnPositionArray.Length)];

                CrearEnemigo(enemigoAleatorioHelperClass.GetObjeto(), grid.CellToWorld(posicionEnemigoSpawn));

                // The pause between spawns is re-rolled each time from the room's float range.
                yield return new WaitForSeconds(GetIntervaloSpawnEnemigos());
            }
        }
    }

    private float GetIntervaloSpawnEnemigos()
    {
        return Random.Range(parametrosSpawnEnemigosSala.minIntervaloSpawn, parametrosSpawnEnemigosSala.maxIntervaloSpawn);
    }

    private int GetEnemigosActuales()
    {
        return Random.Range(parametrosSpawnEnemigosSala.minEnemigosActuales, parametrosSpawnEnemigosSala.maxEnemigosActuales);
    }

    private void CrearEnemigo(DetallesEnemigoSO detallesEnemigo, Vector3 posicion)
    {
        // The spawned-so-far count doubles as the number handed to the enemy, so the first one
        // gets 1.
        enemigosSpawneadosHastaAhora++;
        contadorEnemigosActuales++;

        NivelDungeonSO nivelDungeonActual = GameManager.Instance.GetNivelActual();
        GameObject enemigo = Instantiate(detallesEnemigo.prefabEnemigo, posicion, Quaternion.identity, transform);

        enemigo.GetComponent<Enemigo>().InicializarEnemigo(detallesEnemigo, enemigosSpawneadosHastaAhora, nivelDungeonActual);

        // Suscribirse al evento destruccion del enemigo para actualizar los contadores
        enemigo.GetComponent<EventoDestruccion>().EnDestruccion += Enemigo_EnDestruccion;
    }

    private void Enemigo_EnDestruccion(EventoDestruccion eventoDestruccion, EventoDestruccionArgs eventoDestruccionArgs)
    {
        // UnsubScribe
        eventoDestruccion.EnDestruccion -= Enemigo_EnDestruccion;

        // Dicrementa el contador de enemigos actuales
        contadorEnemigosActuales--;

        // Both checks are needed: with 5 to spawn, 2 spawned and both killed, 0 are alive but 2 is
        // not 5, so spawning continues.
        if (contadorEnemigosActuales <= 0 && enemigosSpawneadosHastaAhora == enemigosASpawnear)
        {

            salaActual.estaLimpiaDeEnemigos = true;

            if (GameManager.Instance.gameState == GameState.atacandoEnemigos)
            {
                GameManager.Instance.gameState = GameState.jugandoNivel;
                GameManager.Instance.gameStateAnterior = GameState.atacandoEnemigos;
            }
            else if (GameManager.Instance.gameState == GameState.atacandoBoss)
            {
                GameManager.Instance.gameState = GameState.bossStage;
                GameManager.Instance.gameStateAnterior = GameState.atacandoBoss;
            }

            // DESBLOQUEAR LAS PUERTAS TRAS UN RETRASO
            salaActual.salaInstanciada.DesbloquearPuertas(1f);

            // LLAMAR AL EVENTO INFORMANDO QUE LOS ENEMIGOS HAN SIDO DERROTADOS EN LA SALA
            StaticEventHandler.LlamadaEnemigosSalaDerrotadosEvent(salaActual);
        }
    }
}
