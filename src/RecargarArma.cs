/*
 * Reloads weapons on request. EnRcargaArma starts a coroutine that accumulates reload time on the
 * Arma, optionally adds a percentage of the maximum ammo to the reserve, refills the magazine and
 * raises EnArmaRecargada. Only one reload coroutine runs at a time. Switching to a weapon still
 * marked as reloading resumes its reload.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(RecargarArmaEvent))]
[RequireComponent(typeof(ArmaRecargadaEvent))]
[RequireComponent(typeof(SetArmaActivaEvent))]
[DisallowMultipleComponent]
public class RecargarArma : MonoBehaviour
{
    private RecargarArmaEvent recargarArmaEvent;
    private ArmaRecargadaEvent armaRecargadaEvent;
    private SetArmaActivaEvent setArmaActivaEvent;
    /// <summary>
    /// Handle of the running reload, so that a new request or a weapon switch can stop it before
    /// starting another.
    /// </summary>
    private Coroutine recargarArmaCoroutine;

    
    private void Awake()
    {
        recargarArmaEvent = GetComponent<RecargarArmaEvent>();
        armaRecargadaEvent = GetComponent<ArmaRecargadaEvent>();
        setArmaActivaEvent = GetComponent<SetArmaActivaEvent>();
    }
    
    private void OnEnable()
    {
        recargarArmaEvent.EnRcargaArma += RecargarArmaEvent_EnRecargaArma;
        setArmaActivaEvent.EnSetArmaActiva += SetArmaActivaEvent_EnArmaActiva;
    }
    
    private void OnDisable()
    {
        recargarArmaEvent.EnRcargaArma -= RecargarArmaEvent_EnRecargaArma;
        setArmaActivaEvent.EnSetArmaActiva -= SetArmaActivaEvent_EnArmaActiva;

    }

    private void RecargarArmaEvent_EnRecargaArma(RecargarArmaEvent recargarArmaEvent, RecargarArmaEventArgs recargarArmaEventArgs)
    {
        StartRecargarArma(recargarArmaEventArgs);
    }

    private void StartRecargarArma(RecargarArmaEventArgs recargarArmaEventArgs)
    {
        if (recargarArmaCoroutine != null)
        {
            StopCoroutine(recargarArmaCoroutine);
        }
        recargarArmaCoroutine = StartCoroutine(RecargarArmaRoutine(recargarArmaEventArgs.arma, recargarArmaEventArgs.porcentajeTotalMunicionArma));
    }

    /// <summary>
    /// Progress lives in arma.tiempoRecargaArma rather than in a local variable. A stopped reload
    /// therefore keeps its elapsed time, and a restarted one continues from there: 1.5 s done of a
    /// 2 s reload leaves 0.5 s.
    /// </summary>
    private IEnumerator RecargarArmaRoutine(Arma arma, int porcentajeTotalMunicionArma)
    {
        arma.isArmaRecargando = true;
        while(arma.tiempoRecargaArma < arma.detallesArma.tiempoRecargaArma)
        {
            arma.tiempoRecargaArma += Time.deltaTime;
            yield return null;
        }

        // Chequemos si la municion recogida no es 0, entonces rellenamos la munición de arma
        if(porcentajeTotalMunicionArma != 0)
        {
            // Example: a maximum of 100 and 25 percent give 25. With 90 already left, the sum of
            // 115 is clamped to 100.
            int municionRecogida = Mathf.RoundToInt(arma.detallesArma.cantidadMaximaMunicion * porcentajeTotalMunicionArma / 100f);
        
            int municionPrevia = arma.municionRestanteArma + municionRecogida;
            if (municionPrevia > arma.detallesArma.cantidadMaximaMunicion)
            {
                arma.municionRestanteArma = arma.detallesArma.cantidadMaximaMunicion;
            }
            else
            {
                arma.municionRestanteArma = municionPrevia;
            }

            Debug.Log("Se ha actualizado la municion del arma");
        }

        // The magazine is filled to capacity, or to the remaining total when that is smaller. The
        // total is not reduced, so municionRestanteArma counts the loaded rounds too.
        if(arma.detallesArma.tieneMunicionInfinita)
        {
            arma.municionRestanteEnCargador = arma.detallesArma.capacidadCargadorArma;
        }
        else if(arma.municionRestanteArma >= arma.detallesArma.capacidadCargadorArma)
        {
            arma.municionRestanteEnCargador = arma.detallesArma.capacidadCargadorArma;
        }
        else
        {
            arma.municionRestanteEnCargador = arma.municionRestanteArma;
        }

        arma.tiempoRecargaArma = 0f;
        arma.isArmaRecargando = false;

        armaRecargadaEvent.LlamadaEnArmaRecargada(arma);
    }

    /// <summary>
    /// Only a weapon left mid-reload is restarted, and with 0 percent, so no ammo is added. The
    /// previous weapon's coroutine is stopped, leaving its flag and elapsed time unchanged.
    /// </summary>
    private void SetArmaActivaEvent_EnArmaActiva(SetArmaActivaEvent setArmaActivaEvent, SetArmaActivaEventArgs setArmaActivaEventArgs)
    {
        if (setArmaActivaEventArgs.arma.isArmaRecargando)
        {
            if (recargarArmaCoroutine != null)
            {
                StopCoroutine(recargarArmaCoroutine);
            }
            recargarArmaCoroutine = StartCoroutine(RecargarArmaRoutine(setArmaActivaEventArgs.arma, 0));
        }
    }
}
