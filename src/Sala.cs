using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runtime layout record for one placed room. Its id is the graph node id, not the template guid.
/// </summary>
public class Sala
{
    public string id;
    public string idPlantilla;
    public GameObject prefab;

    public TipoNodoSalaSO tipoNodoSala;

    //Coordenadas del mapa con la esquina inferior izquierda
    //cuando todos los tipos de salas están construidos (Añadiendo aquellas que no existen en el editor junto con sus pasillos ASOCIADOS)
    public Vector2Int limiteInferior;
    /// <summary>
    /// Inclusive world tile bounds, used by the overlap test.
    /// </summary>
    public Vector2Int limiteSuperior;

    //Coordenadas del mapa con la esquina inferior izquierda
    //Desde la plantilla de sala
    public Vector2Int limiteInferiorPlantilla;
    /// <summary>
    /// Template-local bounds. Subtracting them from the world bounds gives the offset for doorways
    /// and the prefab.
    /// </summary>
    public Vector2Int limiteSuperiorPlantilla;

    public Vector2Int[] spawnPositionArray;

    //Lista con los id de las salas hijo (estos son los ids de los nodos que hace referencia en la sala en lista de nodos hijo)
    public List<string> listaIDSalasHijo;

    /// <summary>
    /// Set to an empty string for the room with no parent, never to null.
    /// </summary>
    public string idSalaPadre;

    //Lista de puertas que contiene la sala (hay que añadirlas, todas)
    public List<Doorway> listaPuertas;

    //Comprobar su la sala ha sido colocada de forma correcta en el modelo del dungeon
    public bool estaPosicionada;

    // Referencias a los planos de la sala escalada, trampas, objetos merchants, pickups, bosses, acceso a las plantillas de sala, enemigos
    public SalaInstanciada salaInstanciada;

    public bool estaIluminada;
    public bool estaLimpiaDeEnemigos;
    public bool estaVista;

    // ListaEnemigos para SPAWN en Salas
    public List<ObjetosSpawneablesPorNivel<DetallesEnemigoSO>> listaEnemigosPorNivel;

    // ListaEnemigos con parámetros de SPAWN por salas
    public List<ParametrosSpawnEnemigosSala> listaparametrosSpawnEnemigosSalas;

    /// <summary>
    /// Constructor y creación de la nueva sala y sus listas
    /// </summary>
    public Sala()
    {
        listaIDSalasHijo = new List<string>();
        listaPuertas = new List<Doorway>();
    }

    /// <summary>
    /// Obtener número de enemigos que spawnearán para la sala y nivel de la dungeon actual. Devuelve 0 si no existe este nivel en la lista de configuración
    /// </summary>
    /// <param name="nivelDungeon">ScriptableObject del nivel de la dungeon NivelDungeonSO</param>
    /// <returns></returns>
    public int GetNumeroDeEnemigosQueSpawnear(NivelDungeonSO nivelDungeon)
    {
        //Buscar a través de la lista de spawners de dificultad para el nivel actual
        foreach (ParametrosSpawnEnemigosSala parametroSpawnEnemigosSala in listaparametrosSpawnEnemigosSalas)
        {
            if (parametroSpawnEnemigosSala.nivelDungeon == nivelDungeon)
            {
                // The integer maximum is excluded: min 2 and max 5 yield 2, 3 or 4, and equal min
                // and max always yield min.
                return Random.Range(parametroSpawnEnemigosSala.minTotalEnemigosASpawnear, parametroSpawnEnemigosSala.maxTotalEnemigosASpawnear);
            }
        }
        // No entry for this level means zero enemies, which makes the builder mark the room as
        // cleared.
        return 0;
    }

    /// <summary>
    /// Devuelve los parámetros de SPAWN de los enemigos para este Nivel Dungeon
    /// </summary>
    /// <param name="nivelDungeon"></param>
    /// <returns></returns>
    public ParametrosSpawnEnemigosSala GetParametrosSpawnEnemigosSala(NivelDungeonSO nivelDungeon)
    {
        //utilizar listaSpawnersEnemigosPorDificultad para buscar la configuración de enemigos de la sala
        foreach (ParametrosSpawnEnemigosSala parametroSpawnEnemigosSala in listaparametrosSpawnEnemigosSalas)
        {
            if (parametroSpawnEnemigosSala.nivelDungeon == nivelDungeon)
            {
                return parametroSpawnEnemigosSala;
            }
        }
        return null;
    }
}
