using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clase que se encarga de seleccionar un objeto de la lista de objetos spawneables por nivel
/// de dungeon aleatoriamente, rerpresentando cada objeto spawneable con una probabilidad de
/// aparecer 
/// </summary>
public class ObjetosSpawneablesAleatorios<T>
{
    /// <summary>
    /// Weighted random picker: each entry for the current dungeon level receives a contiguous
    /// integer range as wide as its ratio.
    /// </summary>
    private int valorTotalRatio;
    private List<ObjetosSpawneablesPorNivel<T>> listaObjetosSpawneablesPorNivel;
    private List<limitesProbabilidad> listaLimitesProbabilidad = new List<limitesProbabilidad>();

    /// <summary>
    /// Inicializa compónente ObjetoDungeon spawner
    /// </summary>
    public ObjetosSpawneablesAleatorios(List<ObjetosSpawneablesPorNivel<T>> objetosSpawneablesPorNivel)
    {
        listaObjetosSpawneablesPorNivel = objetosSpawneablesPorNivel;
    }

    /// <summary>
    /// Devuelve un objeto aleatorio de la lista de objetos spawneables o un null 
    /// Si el objeto no existe, es para el nivel específico
    /// </summary>
    public T GetObjeto()
    {
        // Starting at -1 makes the first range begin at 0.
        int valorLimiteAlto = -1;

        // reset valor total ratio.
        valorTotalRatio = 0;

        listaLimitesProbabilidad.Clear();

        T objetoDungeonDevueltoRandom = default(T);

        // iterar a cada objetos spawneable por nivel de la lista.
        foreach (ObjetosSpawneablesPorNivel<T> objetosSpawneablesPorNivel in listaObjetosSpawneablesPorNivel)
        {
            // comprobar si el objeto actual es el nivel actual del dungeon.
            if (objetosSpawneablesPorNivel.nivelDungeon == GameManager.Instance.GetNivelActual())
            {


                // computar el valor total representando cada objeto spawneable.
                foreach (RatioObjetosSpawneables<T> ratioObjetosSpawneables in objetosSpawneablesPorNivel.listaRatioObjetosSpawneables)
                {
                    // Ranges carry over across every entry matching the level. For example, ratios
                    // 3 and 1 give [0..2] and [3..3] with a total of 4.
                    int valorLimiteBajo = valorLimiteAlto + 1;

                    // A ratio of 0 produces a range whose upper bound is below its lower bound, so
                    // that entry can never be picked.
                    valorLimiteAlto = valorLimiteBajo + ratioObjetosSpawneables.ratio - 1;

                    valorTotalRatio += ratioObjetosSpawneables.ratio;

                    listaLimitesProbabilidad.Add(new limitesProbabilidad()
                    {
                        objetoSpawneable = ratioObjetosSpawneables.objetoDungeon,
                        valorLimiteBajo = valorLimiteBajo,
                        ValorLimiteAlto = valorLimiteAlto
                    });
                }
              
            }
        }

        // No entries for the current level returns default(T), which is null for reference types.
        if(listaLimitesProbabilidad.Count == 0)
        {
            return default(T);
        }

        // Pick a random number
        int randomNumero = Random.Range(0, valorTotalRatio);

        // Selecionar un objetoDungeon según el random numero entre limite alto y bajo
        foreach (limitesProbabilidad limitesProbabilidad in listaLimitesProbabilidad)
        {
            if(randomNumero >= limitesProbabilidad.valorLimiteBajo && randomNumero <= limitesProbabilidad.ValorLimiteAlto)
            {
                objetoDungeonDevueltoRandom = limitesProbabilidad.objetoSpawneable;
                break;
            }
        }

        // devuelve el objeto spawneable aleatoriamente
        return objetoDungeonDevueltoRandom;


    }

    /// <summary>
    /// Representa una probabilidad para un objeto spawneable según su valor alto y valor 
    /// Bajo
    /// </summary>
    private struct limitesProbabilidad
    {
        public T objetoSpawneable;

        public int valorLimiteBajo;

        public int ValorLimiteAlto;
    }



}
