using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// controla la generación de salas basadas en las plantillas y en el nivel determinado
/// </summary>
[DisallowMultipleComponent]
public class DungeonBuilder : SingletonMonoBehaviour<DungeonBuilder>
{

    /// <summary>
    /// Rooms placed in the current attempt, keyed by graph node id. It is cleared before every
    /// attempt, so it only ever holds one layout.
    /// </summary>
    public Dictionary<string, Sala> diccionarioDungeonBuilder = new Dictionary<string, Sala>();

    /// <summary>
    /// Keyed by template guid. The first template with a given guid wins and later duplicates are
    /// skipped.
    /// </summary>
    private Dictionary<string, RoomTemplateSO> diccionarioPlantillasSala = new Dictionary<string, RoomTemplateSO>();

    private List<RoomTemplateSO> listaPlantillasSala = null;

    // Lista con todos los tipos de nodos del mapa. SE requiere en caso de que falte alguna plantilla de sala para generar la dungeon
    private ListaTiposNodosSalaSO listaTiposNodosSala = null;

    /// <summary>
    /// Shared by both retry loops in GenerarDungeon; it is reset to false before each graph is
    /// tried.
    /// </summary>
    private bool dungeonBuilderOK = false;

    /// <summary>
    /// Dibujar iluminación de la sala en el editor
    /// </summary>
    private void OnEnable()
    {
        // establece el alpha slider del material de iluminación
        GameResources.Instance.materialAtenuado.SetFloat("Alpha_Slider", 0f);
    }

    /// <summary>
    /// Restores the alpha that OnEnable set to 0, so the material is left fully opaque when this
    /// component is off.
    /// </summary>
    private void OnDisable()
    {
        // establece el alpha slider del material de iluminación
        GameResources.Instance.materialAtenuado.SetFloat("Alpha_Slider", 1f);
    }

    protected override void Awake()
    {
        // The singleton base must run first so Instance is assigned before anything else uses this
        // builder.
        base.Awake();
        //Cargar tipos de nodo sala
        CargarListaTiposNodoSala();
    }

    /// <summary>
    /// Cargar la lista de tipos de nododo de sala
    /// </summary>
    private void CargarListaTiposNodoSala()
    {
        //Cargar ScriptablesObjcets
        listaTiposNodosSala = GameResources.Instance.listaTiposNodosSala;
    }

    /// <summary>
    /// Método principal para generar las dungeon de forma REPETIDA hasta encontrar una composición adecuada
    /// </summary>
    /// <param name="currentNivelDungeon">Nivel de la dungeon</param>
    public bool GenerarDungeon(NivelDungeonSO currentNivelDungeon)
    {
        // Asigna la lista de plantillas de sala del NivelDungeonSO a la variable local
        listaPlantillasSala = currentNivelDungeon.listaPlantillasSala;

        // Cargar plantillas de sala en el diciconario
        CargarPlantillasSalaAlDiccionario();

        // Reset so a success from an earlier call cannot end the outer loop before anything is
        // built.
        dungeonBuilderOK = false;

        //Loop of regeneración de dungeon. Si no se genera la dungeon falla después de 10 intentos, una nueva dungeon es generada
        int intentos = 0;

        // At most 10 graphs are tried. If all fail, the method returns false and no rooms are
        // instantiated.
        while (!dungeonBuilderOK && intentos < 10)
        {
            intentos++;

            // Selección de NodoGraficoAleatorio
            GraficoNodoSalaSO graficoNodoSala = SeleccionarNodoGraficoAleatorio(currentNivelDungeon.listaGraficoNodoSala);

            int intentosNiveles = 0;
            // Each graph gets up to 1001 placement attempts, because the count starts at 0 and the
            // check is <= 1000.
            dungeonBuilderOK = false;

            // Loop of regeneración de dungeon. Si no se genera la dungeon falla después de 1000 intentos , entonces el método principal se repite hasta que se cumple.
            while (!dungeonBuilderOK && intentosNiveles <= 1000)
            {
                // Clearing before each attempt removes the rooms of a failed layout, so ids from a
                // new attempt never collide in Add.
                LimpiarDungeon();

                intentosNiveles++;

                // Intenta generar la dungeon usando un estilo grafico de nodos en específico
                dungeonBuilderOK = IntentarConstruirDungeonAleatoria(graficoNodoSala);
            }

            // si la dungeon ha sido completada, instancia game objects de tipo prefabs para crear una dungeon en la escena
            if (dungeonBuilderOK)
            {
                // Runs only once per successful layout, because the outer loop ends as soon as
                // dungeonBuilderOK is true.
                InstanciarObjetosGameObjects();
            }
        }

        return dungeonBuilderOK;
    }

    /// <summary>
    /// Para cada plantilla de sala en dicha lista se crea una linea entrada en el diccionario donde la clave es el ID de esta.
    /// Si se duplicara debería lanzarse un error sobre ello.
    /// </summary>
    public void CargarPlantillasSalaAlDiccionario()
    {
        //Limpiar diccionario
        diccionarioPlantillasSala.Clear();

        //Loop a traves de la lista de plantillas de sala y cargar el diccionario
        foreach (RoomTemplateSO plantillaSala in listaPlantillasSala)
        {
            if (!diccionarioPlantillasSala.ContainsKey(plantillaSala.guid))
            {
                diccionarioPlantillasSala.Add(plantillaSala.guid, plantillaSala);
            }
            else
            {
                // This logs the list object itself, not the duplicated guid.
                Debug.Log("Clave de Plantilla Duplicada en : " + listaPlantillasSala.ToString());
            }
        }
    }

    /// <summary>
    /// Intenta construir dungeons aleatorias para el grafico de nodo seleccionado.
    /// Si se falla durante cualquier cámara por superposición de salas, falla y devuelve falso
    /// </summary>
    /// <param name="graficoNodoSala">nodo de sala grafico</param>
    /// <returns>boolean</returns>
    private bool IntentarConstruirDungeonAleatoria(GraficoNodoSalaSO graficoNodoSala)
    {
        // Breadth-first order: a child is only dequeued after its parent has been placed, so the
        // parent lookup by id finds it.
        Queue<NodoSalaSO> colaNodoSalaAbierta = new Queue<NodoSalaSO>();

        // Añadir el nodo de entrada a la cola
        NodoSalaSO nodoEntrada = graficoNodoSala.GetNodoSala(listaTiposNodosSala.lista.Find(x => x.esEntrada));

        if (nodoEntrada != null)
        {
            colaNodoSalaAbierta.Enqueue(nodoEntrada);
        }
        else
        {
            Debug.Log("No hay NODO DE ENTRADA");
            // Without an entrance there is no fixed room to place the others against.
            return false; //Nodo de entrada perdido
        }

        //Comienza con el NO cruce 
        bool noSuperposicionDeSalas = true;

        // The queue is passed by reference. If an overlap stops processing, the queue is left
        // non-empty and the attempt counts as failed.
        noSuperposicionDeSalas = PocesarSalasColaNodosSalaAbierta(graficoNodoSala, colaNodoSalaAbierta, noSuperposicionDeSalas);

        // comprobar si todos los nodos han sido procesados y que no hay superposiciones -> ( Que esten procesadas y no superpuestas)
        if (colaNodoSalaAbierta.Count == 0 && noSuperposicionDeSalas == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private bool PocesarSalasColaNodosSalaAbierta(GraficoNodoSalaSO graficoNodoSala, Queue<NodoSalaSO> colaNodoSalaAbierta, bool noSuperposicionDeSalas)
    {
        //Procesar la cola (mientras no haya superposiciones)
        while (colaNodoSalaAbierta.Count > 0 && noSuperposicionDeSalas == true)
        {
            //Comprobar siguiente nodo en la cola
            NodoSalaSO nodoSala = colaNodoSalaAbierta.Dequeue();

            //Añadir hijos de nodo sala a la cola
            foreach (NodoSalaSO nodoSalaHijo in graficoNodoSala.GetNodosSalaHijos(nodoSala))
            {
                // Children are queued before this node is placed, so they are still in the queue
                // even if this node fails to place.
                colaNodoSalaAbierta.Enqueue(nodoSalaHijo);
            }

            //Si es sala de entrada -> Dejar pasar la sala en cualquier puerta ya que es la primera generada
            if (nodoSala.tipoNodoSala.esEntrada)
            {
                RoomTemplateSO plantillaSala = GetPlantillaSalaAleatoria(nodoSala.tipoNodoSala);

                Sala sala = CrearSalaDePlantillaSala(plantillaSala, nodoSala);

                // The entrance keeps its template bounds as-is, so its template position becomes
                // its world position.
                sala.estaPosicionada = true;

                //AÑADIR AL DICCIONARIO
                diccionarioDungeonBuilder.Add(sala.id, sala);
            }
            else
            { //No es sala de entrada
                // Only the first parent is used to attach the room, even if the node lists
                // several.
                Sala salaPadre = diccionarioDungeonBuilder[nodoSala.listaNodoSalaPadreID[0]];

                noSuperposicionDeSalas = PonerSalaSinSuperposicion(nodoSala, salaPadre);
            }
        }

        return noSuperposicionDeSalas;
    }

    /// <summary>
    /// Intenta que la sala se añada asegurandose que no haya superposiciones
    /// </summary>
    /// <param name="nodoSala"></param>
    /// <param name="salaPadre"></param>
    private bool PonerSalaSinSuperposicion(NodoSalaSO nodoSala, Sala salaPadre)
    {
        // Loops until a parent doorway fits. Every failure marks that doorway unavailable, so the
        // free list shrinks and the loop ends.
        bool puertaValida = true;

        while (puertaValida)
        {
            //Pasar a la puerta del siguiente nodo del padre para comrpobar
            //Eliminar puertas ya conectadas o de salas no disponibles de listaPuertas
            List<Doorway> listaPuertasHijosDisponibles = GetPuertasDisponiblesSinConectar(salaPadre.listaPuertas).ToList();

            // All parent doorways are used or blocked, so this layout fails and the whole attempt
            // restarts.
            if (listaPuertasHijosDisponibles.Count == 0)
            {
                //No hay puertas sin conectar
                return false; // Dungeon build faild from Room Overlap
            }

            //Selecionar puerta aleatoria de la lista de puertas disponibles sin conectar y elemimnar de listaPuertaHijos
            Doorway puertaPadre = listaPuertasHijosDisponibles[UnityEngine.Random.Range(0, listaPuertasHijosDisponibles.Count)];

            //Crear y seleccionar una sala aleatoria que coincida con el tipo de nodo del nodo hijo
            RoomTemplateSO plantillaSala = GetPlantillaSalaAleatoriaCoherenteConElPadre(nodoSala, puertaPadre);

            //Crear la sala
            Sala sala = CrearSalaDePlantillaSala(plantillaSala, nodoSala);

            // Poner la sala subsiguiente y conectar las puertas con las puertas padre. Si no hay solapería la sala es añadida al diccionario
            if (PonerLaSala(salaPadre, puertaPadre, sala))
            {
                // Todo encaja

                //El antiguo bucle termina aquí
                puertaValida = false;

                //Establece la sala como posicionada
                sala.estaPosicionada = true;

                //Añadimos la sala al diccionario
                diccionarioDungeonBuilder.Add(sala.id, sala);
            }
            else
            {
                // No encaja, intentar de nuevo

                puertaValida = true;
            }
        }
        return true;
    }

    /// <summary>
    /// Corridor nodes are resolved to an NS or EW corridor template that matches the axis of the
    /// parent doorway. Other node types keep their own type.
    /// </summary>
    public RoomTemplateSO GetPlantillaSalaAleatoriaCoherenteConElPadre(NodoSalaSO nodoSala, Doorway puertaPadre)
    {
        RoomTemplateSO plantillaSala = null;

        //Si el nodo sala es un pasillo -> Comprobar herencia para seguir ese camino y continuar en ese pasillo
        if (nodoSala.tipoNodoSala.esPasillo)
        {
            switch (puertaPadre.orientation)
            {
                // No template is chosen for a doorway with no orientation, so plantillaSala stays
                // null.
                case Orientation.none:
                    break;
                case Orientation.north:
                case Orientation.south:

                    plantillaSala = GetPlantillaSalaAleatoria(listaTiposNodosSala.lista.Find(x => x.esPasilloNS));
                    break;
                case Orientation.east:
                case Orientation.west:
                    plantillaSala = GetPlantillaSalaAleatoria(listaTiposNodosSala.lista.Find(x => x.esPasilloEW));
                    break;
                default:
                    break;
            }
        }
        else
        {
            //Seleccionar una sala aleatoria
            plantillaSala = GetPlantillaSalaAleatoria(nodoSala.tipoNodoSala);
        }

        return plantillaSala;
    }

    /// <summary>
    /// Pone la sala al lado de la sala padre alineandola a través de la puerta correcta
    /// </summary>
    /// <param name="salaPadre">Sala ya construida</param>
    /// <param name="puertaPadre">Mira en donde está la puerta de su padre</param>
    /// <param name="sala">Hijo que se quiere construir alineada a la puerta padre</param>
    /// <returns></returns>
    private bool PonerLaSala(Sala salaPadre, Doorway puertaPadre, Sala sala)
    {
        // Obtiene la posicion de la puerta padre
        // Busca la puerta hijo orientada en la dirección opuesta
        Doorway puertaHijo = GetPuertaContraria(puertaPadre, sala.listaPuertas);

        // The template has no facing door, so this parent doorway can never take this child and is
        // closed for this attempt.
        if (puertaHijo == null)
        {
            //Marca la puerta padre como no disponible
            puertaPadre.isUnavailable = true;

            //Falla y tenemos que construir la dungeon de nuevo
            return false;
        }

        // Calcular localización de la nueva sala en base a la posición de la puerta emparejada

        // la posición global padre del padre
        Vector2Int posicionPuertaPadre = salaPadre.limiteInferior + puertaPadre.position - salaPadre.limiteInferiorPlantilla;

        //Puerta posición global del hijo
        Vector2Int limiteInferiorPlantillaHijo = sala.limiteInferiorPlantilla;
        // Both the doorway position and the template lower bound are in the template's local tile
        // coordinates.
        Vector2Int posicionPuertaHijo = puertaHijo.position;

        //Posición de la esquina inferior izquierda de la nueva sala

        //Antes de mandar al child tenemos que mover 1 celda en la dirección de la que viene para que entre en la posición correcta de la nueva sala
        //Creamos la variable auxiliar de corrector de entrada de habitación
        Vector2Int correctorEntradaDeLaSala = Vector2Int.zero;

        // The child doorway sits one tile past the parent doorway, on the side opposite its own
        // facing. Example: the child's north door gets (0,-1), which puts it just below a parent
        // south door.
        switch (puertaHijo.orientation)
        {
            //La entrada viene del norte
            case Orientation.north:
                //Entramos desde el norte
                correctorEntradaDeLaSala = new Vector2Int(0, -1);
                break;

            //La entrada viene del este
            case Orientation.east:
                //La entrada viene del este
                correctorEntradaDeLaSala = new Vector2Int(-1, 0);
                break;

            //La entrada viene del oeste
            case Orientation.west:
                //La entrada viene del oeste
                correctorEntradaDeLaSala = new Vector2Int(1, 0);
                break;

            //La entrada viene del sur
            case Orientation.south:
                //La entrada viene del sur
                correctorEntradaDeLaSala = new Vector2Int(0, 1);
                break;
        }

        //Corregimos cual es la puerta de entrada a la habitación
        sala.limiteInferior = posicionPuertaPadre + correctorEntradaDeLaSala + limiteInferiorPlantillaHijo - posicionPuertaHijo;
        // Keeps the template's size. For example, a template from (0,0) to (9,8) placed at (6,-4)
        // ends at (15,4).
        sala.limiteSuperior = sala.limiteInferior + sala.limiteSuperiorPlantilla - sala.limiteInferiorPlantilla;

        //Comprueba la superposición de la nueva sala con las salas del diccionario
        if (ComprobarSuperposicionSala(sala) == null)
        {
            //No hay superposición. Sala colocada correctamente

            //Marca las puertas como conectadas y no disponibles
            puertaPadre.isConnected = true;
            // Marking both sides connected removes them from the free doorways on later
            // placements.
            puertaPadre.isUnavailable = true;

            puertaHijo.isConnected = true;
            puertaHijo.isUnavailable = true;

            return true;
        }
        else
        {
            //La sala se solapa , marca la puerta como no disponible y falla para volver a intentarlo
            puertaPadre.isUnavailable = true;
            return false;
        }
    }

    /// <summary>
    /// Devuelve la puerta contraria a la que tiene el padre en la lista de puertas del hijo
    /// </summary>
    /// <param name="puertaPadre"></param>
    /// <param name="listaPuertas"></param>
    /// <returns></returns>
    private Doorway GetPuertaContraria(Doorway puertaPadre, List<Doorway> listaPuertas)
    {
        // The first doorway facing the opposite way is returned, so a template should have at most
        // one door per side.
        foreach (Doorway puertaHijo in listaPuertas)
        {
            if (puertaPadre.orientation == Orientation.east && puertaHijo.orientation == Orientation.west)
            {
                return puertaHijo;
            }
            else if (puertaPadre.orientation == Orientation.west && puertaHijo.orientation == Orientation.east)
            {
                return puertaHijo;
            }
            else if (puertaPadre.orientation == Orientation.north && puertaHijo.orientation == Orientation.south)
            {
                return puertaHijo;
            }
            else if (puertaPadre.orientation == Orientation.south && puertaHijo.orientation == Orientation.north)
            {
                return puertaHijo;
            }
        }

        return null;
    }

    /// <summary>
    /// Comprueba si existe superposición entre la sala y las salas del diccionarioDungeon
    /// </summary>
    /// <param name="salaPrueba"></param>
    /// <returns></returns>
    private Sala ComprobarSuperposicionSala(Sala salaPrueba)
    {
        //Iterar a traves de las salas del diccionario
        foreach (KeyValuePair<string, Sala> keyvaluepair in diccionarioDungeonBuilder)
        {
            Sala salaActual = keyvaluepair.Value;

            // Skips the room itself and any unplaced entries. Only placed rooms are ever added, so
            // in practice this only excludes the same id.
            if (salaActual.id == salaPrueba.id || !salaActual.estaPosicionada)
            {
                //Si la sala es la que estamos probando o no ha sido posicionada todavía pasa a la siguiente sala
                continue;
            }

            //Si hay solapamiento devuelvo la sala
            if (HaySolapamiento(salaPrueba, salaActual))
            {
                return salaActual;
            }
        }

        return null;
    }

    /// <summary>
    /// Detecta el solapamiento de salas
    /// </summary>
    /// <param name="sala1"></param>
    /// <param name="sala2"></param>
    /// <returns></returns>
    private bool HaySolapamiento(Sala sala1, Sala sala2)
    {
        //Comprobar si hay solapamiento horizontalmente

        bool solapamientoIntervaloHor = HaySolapamientoDeIntervalos(sala1.limiteInferior.x, sala1.limiteSuperior.x, sala2.limiteInferior.x, sala2.limiteSuperior.x);

        //Comprobar si hay solapamiento verticalmente

        bool solapamientoIntervaloVer = HaySolapamientoDeIntervalos(sala1.limiteInferior.y, sala1.limiteSuperior.y, sala2.limiteInferior.y, sala2.limiteSuperior.y);

        // Rectangles overlap only when they share both an x range and a y range.
        if (solapamientoIntervaloHor && solapamientoIntervaloVer)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Comprobar si hay solapamiento de Intervalos (Comprobamos en ambos ejes)
    /// </summary>
    /// <param name="imin1"></param>
    /// <param name="imax1"></param>
    /// <param name="imin2"></param>
    /// <param name="imax2"></param>
    /// <returns></returns>
    private bool HaySolapamientoDeIntervalos(int imin1, int imax1, int imin2, int imax2)
    {
        // The bounds are inclusive, so rooms that share an edge tile count as overlapping.
        // Example: [0,5] and [5,9] overlap, while [0,5] and [6,9] do not.
        if (Mathf.Max(imin1, imin2) <= Mathf.Min(imax1, imax2))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Selecciona una plantilla de sala aleatoria del tipo de nodo pasado como parámetro
    /// </summary>
    /// <param name="tipoNodoSala"></param>
    /// <returns></returns>
    private RoomTemplateSO GetPlantillaSalaAleatoria(TipoNodoSalaSO tipoNodoSala)
    {
        // Templates are compared by type reference, so a node type without any matching template
        // returns null.
        List<RoomTemplateSO> listaPlantillasSalaFiltradas = new List<RoomTemplateSO>();

        // Loop a traves de la lista de plantillas de sala y añade aquellas que coincidan con el tipoNodoSala que se pasa como parámetro
        foreach (RoomTemplateSO plantillaSala in listaPlantillasSala)
        {
            if (plantillaSala.tipoNodoSala == tipoNodoSala)
            {
                listaPlantillasSalaFiltradas.Add(plantillaSala);
            }
        }

        //Selecciona una plantilla de sala aleatoria de la lista filtrada y la devuelve
        if (listaPlantillasSalaFiltradas.Count == 0)
        {
            return null;
        }

        return listaPlantillasSalaFiltradas[UnityEngine.Random.Range(0, listaPlantillasSalaFiltradas.Count)];
    }

    /// <summary>
    /// Busca y devuelve las puertas disponibles que no están conectadas
    /// </summary>
    /// <param name="listaPuertasSala"> lista de puertas del padre</param>
    /// <returns></returns>
    private IEnumerable<Doorway> GetPuertasDisponiblesSinConectar(List<Doorway> listaPuertasSala)
    {
        //Loop a través de las puertas de la sala
        foreach (Doorway puerta in listaPuertasSala)
        {
            //Si puerta disponible y no conectada - Hay espacio que ocupar y puede en un futuro ser conectada

            if (!puerta.isConnected && !puerta.isUnavailable)
            {
                // Lazy iterator. ToList at the call site takes a snapshot before any flags change.
                yield return puerta;
            }
        }
    }

    /// <summary>
    /// Crear una sala en base al nodoSala a través de la plantilla de sala
    /// </summary>
    /// <param name="plantillaSala"></param>
    /// <param name="nodoSala"></param>
    /// <returns></returns>
    private Sala CrearSalaDePlantillaSala(RoomTemplateSO plantillaSala, NodoSalaSO nodoSala)
    {
        // Inicializar sala
        Sala sala = new Sala();

        // Establecer id de plantilla de sala
        sala.idPlantilla = plantillaSala.guid;

        // Establecer id de sala
        sala.id = nodoSala.id;

        // Establecer el prefab
        sala.prefab = plantillaSala.prefab;

        // Establecer el tipo de nodo sala
        sala.tipoNodoSala = plantillaSala.tipoNodoSala;

        // Establecer los limites inferiores y superiores de las sala , para la plantilla de la sala y para la instancia de la sala que se está creando
        sala.limiteInferior = plantillaSala.limiteInferior;
        // These are placeholders in template coordinates. PonerLaSala replaces them with world
        // coordinates for non-entrance rooms.
        sala.limiteSuperior = plantillaSala.limiteSuperior;

        //Establecer Object Instance Spawn Positions in Room
        sala.spawnPositionArray = plantillaSala.spawnPositionArray;

        //Limites de la plantilla, necesarios para colocar las salas en su posición correcta
        sala.limiteInferiorPlantilla = plantillaSala.limiteInferior;
        // The template bounds stay fixed and act as the origin for translating doorways and the
        // prefab into world space.
        sala.limiteSuperiorPlantilla = plantillaSala.limiteSuperior;

        // Añadir Ids hijos a la sala
        sala.listaIDSalasHijo = CopiarListaString(nodoSala.listaNodoSalaHijoID);

        //añadir puertas en la plantilla a la sala
        sala.listaPuertas = CopiarListaPuertas(plantillaSala.doorwayList);

        //Listas de enemigos
        sala.listaEnemigosPorNivel = plantillaSala.listaEnemigosPorNivel;

        //lista de parámetros de spawn de enemigos
        sala.listaparametrosSpawnEnemigosSalas = plantillaSala.listaParametrosSpawnEnemigosSalas;

        // Si el nodo sala no es entrada, entonces asigna la id de la sala padre
        if (nodoSala.listaNodoSalaPadreID.Count == 0)
        {
            //La sala es padre, no tiene FK a padre en cuanto a sala
            sala.idSalaPadre = "";
            // A room with no parent is treated as the start: it is marked as seen and set as the
            // current room.
            sala.estaVista = true;
            GameManager.Instance.SetSalaActual(sala);
        }
        else
        {
            //La sala tiene un padre y lo metemos como FK a este en la sala hijo
            sala.idSalaPadre = nodoSala.listaNodoSalaPadreID[0];
        }

        // si el número de enemigos a spawnear es 0 entonces esta sala está limpia
        if (sala.GetNumeroDeEnemigosQueSpawnear(GameManager.Instance.GetNivelActual()) == 0)
        {
            // Uses the level from GameManager, not the level passed to GenerarDungeon, and rolls a
            // random count only to test for zero.
            sala.estaLimpiaDeEnemigos = true;
        }

        return sala;
    }

    // Seleccionar un gráfico de nodo sala de la lista de manera aleatoria)
    private GraficoNodoSalaSO SeleccionarNodoGraficoAleatorio(List<GraficoNodoSalaSO> listaGraficoNodoSala)
    {
        if (listaGraficoNodoSala.Count > 0)
        {
            return listaGraficoNodoSala[UnityEngine.Random.Range(0, listaGraficoNodoSala.Count)];
        }
        // A null graph here will throw later, when IntentarConstruirDungeonAleatoria reads it.
        Debug.Log("No hau elementos en la lista de Nodos Gráficos");
        return null;
    }

    private List<string> CopiarListaString(List<string> oldListaString)
    {
        List<string> nuevaListaString = new List<string>();

        //Iterar a traves de la lista pasada como parámetro para copiarla
        foreach (string idString in oldListaString)
        {
            nuevaListaString.Add(idString);
        }
        return nuevaListaString;
    }

    /// <summary>
    /// Copia una lista de puertas de una plantilla en una sala
    /// </summary>
    /// <param name="oldListaPuertas"></param>
    /// <returns></returns>
    private List<Doorway> CopiarListaPuertas(List<Doorway> oldListaPuertas)
    {
        //Lista de puertas que retornará
        List<Doorway> nuevaListaPuertas = new List<Doorway>();

        //Iterar a traves de la lista pasada como parámetro para copiarla
        foreach (Doorway puertaAntigua in oldListaPuertas)
        {
            Doorway nuevaPuerta = new Doorway();

            nuevaPuerta.position = puertaAntigua.position;
            nuevaPuerta.orientation = puertaAntigua.orientation;
            nuevaPuerta.doorPrefab = puertaAntigua.doorPrefab;
            nuevaPuerta.isConnected = puertaAntigua.isConnected;
            nuevaPuerta.isUnavailable = puertaAntigua.isUnavailable;
            nuevaPuerta.doorwayStartCopyPosition = puertaAntigua.doorwayStartCopyPosition;
            nuevaPuerta.doorwayCopyTileWidth = puertaAntigua.doorwayCopyTileWidth;
            nuevaPuerta.doorwayCopyTileHeight = puertaAntigua.doorwayCopyTileHeight;

            nuevaListaPuertas.Add(nuevaPuerta);
        }
        return nuevaListaPuertas;
    }

    /// <summary>
    /// Instanciar las salas del diccionario a partir de sus prefabs e inicializarlas
    /// </summary>
    private void InstanciarObjetosGameObjects()
    {
        //Iterar a traves de las salas del diccionario dungeon
        foreach (KeyValuePair<string, Sala> keyvaluepair in diccionarioDungeonBuilder)
        {
            Sala sala = keyvaluepair.Value;

            // compute the position of the room prefab gameObject (in local space) to determrine the worldspace position of the gameObject once instantiated
            // this is because we are instantiating a room tile map prefab - tha means that lower bounds of the room template should appear at the position specified
            // this is a factor because room Template may be different sizes

            Vector3 roomPosition = new Vector3(sala.limiteInferior.x - sala.limiteInferiorPlantilla.x, sala.limiteInferior.y - sala.limiteInferiorPlantilla.y, 0f);

            // Crear sala prefab instancia
            GameObject salaGameObject = Instantiate(sala.prefab, roomPosition, Quaternion.identity, transform);

            // Get instantiated room componenet from Instantiated Prefab
            SalaInstanciada salaInstanciada = salaGameObject.GetComponentInChildren<SalaInstanciada>();

            // Set room template id on instantiated room component
            salaInstanciada.sala = sala;

            // Initialise the room componenet
            salaInstanciada.Initialise(salaGameObject);

            //Save game object reference in room object
            sala.salaInstanciada = salaInstanciada;
        }
    }

    /// <summary>
    /// Obtener la plantilla de sala por Id del diccionario de plantillas de sala
    /// </summary>
    /// <param name="roomTemplateID"></param>
    /// <returns></returns>
    public RoomTemplateSO GetRoomTemplate(string roomTemplateID)
    {
        if (diccionarioPlantillasSala.TryGetValue(roomTemplateID, out RoomTemplateSO roomTemplateSO))
        {
            return roomTemplateSO;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Obtener la sala por Id del diccionario de salas
    /// </summary>
    /// <param name="IDSala"></param>
    /// <returns></returns>
    public Sala GetSalaByID(string IDSala)
    {
        if (diccionarioDungeonBuilder.TryGetValue(IDSala, out Sala salaDiccionario))
        {
            return salaDiccionario;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// limpiar toda la dungeon - destruir todas las salas - limpiar diccionario
    /// </summary>
    private void LimpiarDungeon()
    {
        //Si el diccionario de salas tiene más de 0 salas entonces las destrímos todas
        if (diccionarioDungeonBuilder.Count > 0)
        {
            //Iterar a través de las salas y destruírlas para limpiar la escena
            foreach (KeyValuePair<string, Sala> keyvaluepair in diccionarioDungeonBuilder)
            {
                Sala sala = keyvaluepair.Value;

                //Si la sala instanciada no es igual a null entonces hacemos un destroy
                if (sala.salaInstanciada != null)
                {
                    // Destroy is deferred until the end of the frame, so the old objects stay in
                    // the scene until then.
                    Destroy(sala.salaInstanciada.gameObject);
                }
            }

            //Limpiar diccionario dungeon
            diccionarioDungeonBuilder.Clear();
        }
    }
}
