/*
 * Fires the equipped weapon in response to EnDisparoArma. Each event first updates the pre-charge
 * timer. If the trigger is down and every readiness check passes, it starts a coroutine that
 * spawns the projectiles, decrements the ammo and raises EnArmaDisparada, and it then resets both
 * timers. Update counts the cooldown down every frame, while the pre-charge timer only moves when
 * an event arrives. An empty magazine requests a reload through RecargarArmaEvent instead of
 * firing.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ArmaActiva))]
[RequireComponent(typeof(DispararArmaEvent))]
[RequireComponent(typeof(ArmaDisparadaEvent))]
[RequireComponent(typeof(RecargarArmaEvent))]
[DisallowMultipleComponent]
public class DispararArma : MonoBehaviour
{
    /// <summary>
    /// Seconds the trigger must still be held before a shot is allowed. It is reset to
    /// tiempoCargaArma whenever the trigger was not held on the previous frame.
    /// </summary>
    private float temporizadorPreCargaDisparo = 0f;
    /// <summary>
    /// Seconds until the next shot. It may go negative, which the readiness check treats the same
    /// as zero.
    /// </summary>
    private float temporizadorEnfriamientoDisparo = 0f;

    private ArmaActiva armaActiva;
    private DispararArmaEvent dispararArmaEvent;
    private ArmaDisparadaEvent armaDisparadaEvent;
    private RecargarArmaEvent recargarArmaEvent;

    private void Awake()
    {
        dispararArmaEvent = GetComponent<DispararArmaEvent>();
        armaDisparadaEvent = GetComponent<ArmaDisparadaEvent>();
        armaActiva = GetComponent<ArmaActiva>();
        recargarArmaEvent = GetComponent<RecargarArmaEvent>();
    }

    private void OnEnable()
    {
        dispararArmaEvent.EnDisparoArma += DispararArmaEvent_EnDisparoArma;
    }

    private void OnDisable()
    {
        dispararArmaEvent.EnDisparoArma -= DispararArmaEvent_EnDisparoArma;
    }

    private void Update()
    {
        temporizadorEnfriamientoDisparo -= Time.deltaTime;
    }

    private void DispararArmaEvent_EnDisparoArma(DispararArmaEvent dispararArmaEvent, DispararArmaEventArgs dispararArmaEventArgs)
    {
        ArmaDispara(dispararArmaEventArgs);
    }

    private void ArmaDispara(DispararArmaEventArgs dispararArmaEventArgs)
    {
        // Runs even when not firing, so releasing the trigger resets the pre-charge.
        ArmaPreCargada(dispararArmaEventArgs);

        if (dispararArmaEventArgs.disparar)
        {
            if (IsArmaPreparadaParaDisparar())
            {
                // Disparar municion
                DispararMunicion(dispararArmaEventArgs.anguloAim, dispararArmaEventArgs.anguloAimArma, dispararArmaEventArgs.vectorDireccionAimArma);

                RiniciarTemporizadorEnfriamiento();
                ReiniciarTiempoPreCarga();
            }
        }
    }

    /// <summary>
    /// Example: with tiempoCargaArma at 0.5 and one event per frame at 60 frames per second, about
    /// 30 consecutive held frames bring the timer to 0 before a shot can go out.
    /// </summary>
    private void ArmaPreCargada(DispararArmaEventArgs dispararArmaEventArgs)
    {
        if (dispararArmaEventArgs.dispararFrameAnterior)
        {
            temporizadorPreCargaDisparo -= Time.deltaTime;
        }
        else
        {
            ReiniciarTiempoPreCarga();
        }
    }

    /// <summary>
    /// The reloading check comes before the empty-magazine check, so once a reload is running the
    /// reload event is not raised again on every frame. The empty-reserve check is skipped for
    /// weapons with infinite ammo.
    /// </summary>
    private bool IsArmaPreparadaParaDisparar()
    {
        if (armaActiva.GetArmaActual().municionRestanteArma <= 0 && !armaActiva.GetArmaActual().detallesArma.tieneMunicionInfinita)
        {
            return false;
        }

        if (armaActiva.GetArmaActual().isArmaRecargando)
        {
            return false;
        }

        if (temporizadorPreCargaDisparo > 0f)
        {
            return false;
        }

        if (temporizadorEnfriamientoDisparo > 0f)
        {
            return false;
        }

        if (!armaActiva.GetArmaActual().detallesArma.capacidadCargadorInfinita && armaActiva.GetArmaActual().municionRestanteEnCargador <= 0)
        {
            // Passing 0 percent reloads from the existing reserve without adding ammo.
            recargarArmaEvent.LlamarRecargaArmaEvent(armaActiva.GetArmaActual(), 0);
            return false;
        }

        return true;
    }

    private void DispararMunicion(float anguloAim, float anguloAimArma, Vector3 vectorDireccionAimArma)
    {
        DetallesMunicionSO municionActual = armaActiva.GetMunicionActual();
        if(municionActual != null)
        {
            StartCoroutine(DispararMunicionRoutine(municionActual, anguloAim, anguloAimArma, vectorDireccionAimArma));
        }
    }

    /// <summary>
    /// Ammo is decremented once per trigger pull, not once per projectile. This happens only after
    /// every projectile has spawned and its wait has elapsed, including the wait after the last
    /// one.
    /// </summary>
    IEnumerator DispararMunicionRoutine(DetallesMunicionSO municionActual, float anguloAim, float anguloAimArma, Vector3 vectorDireccionAimArma)
    {
        int contadorMunicion = 0;

        // Get municion_por_disparo - número aleatorio de la munición que debe aparecer
        int municionPorDisparo = Random.Range(municionActual.minCantidadSpawnMunicion, municionActual.maxCantidadSpawnMunicion + 1);

        // Intervalo_spawn_municion 
        float intervaloSpawnMunicion;
        if(municionPorDisparo > 1)
        {
            intervaloSpawnMunicion = Random.Range(municionActual.minIntervaloSpawnMunicion, municionActual.maxIntervaloSpawnMunicion);

        }
        else
        {
            intervaloSpawnMunicion = 0f;
        }

        while(contadorMunicion < municionPorDisparo)
        {
            contadorMunicion++;

            // Obtener municion de la piscina
            GameObject municionPrefab = municionActual.arrayPrefabMunicion[Random.Range(0, municionActual.arrayPrefabMunicion.Length)];
            float municionVelocidad = Random.Range(municionActual.minVelocidadMunicion, municionActual.maxVelocidadMunicion);

            // Obtener componente municion del pool
            IDisparable municion = (IDisparable)PoolManager.Instance.ReutilizarComponente(municionPrefab, armaActiva.GetPosicionDisparo(), Quaternion.identity);

            // Inicializar municion
            municion.InicializarMunicion(municionActual, anguloAim, anguloAimArma, municionVelocidad, vectorDireccionAimArma, false);

            yield return new WaitForSeconds(intervaloSpawnMunicion);
        }

        
        // Weapons with an infinite magazine consume neither magazine ammo nor reserve ammo.
        if (!armaActiva.GetArmaActual().detallesArma.capacidadCargadorInfinita)
        {
            armaActiva.GetArmaActual().municionRestanteEnCargador--;
            armaActiva.GetArmaActual().municionRestanteArma--;
        }

        armaDisparadaEvent.LlamadaEnArmaDisparada(armaActiva.GetArmaActual());
    }

    private void RiniciarTemporizadorEnfriamiento()
    {
        // Example: a cadenciaDisparoArma of 0.2 blocks the next shot until Update has subtracted
        // 0.2 seconds of frame time.
        temporizadorEnfriamientoDisparo = armaActiva.GetArmaActual().detallesArma.cadenciaDisparoArma;
    }

    private void ReiniciarTiempoPreCarga()
    {
        temporizadorPreCargaDisparo = armaActiva.GetArmaActual().detallesArma.tiempoCargaArma;
    }
}
