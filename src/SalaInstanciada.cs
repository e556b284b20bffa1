using System.Collections;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Componente del prefab de cada sala: guarda el grid y los tilemaps de la sala instanciada, pone
/// sus puertas, las bloquea y desbloquea y avisa cuando el personaje entra en ella.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(BoxCollider2D))]
public class SalaInstanciada : MonoBehaviour
{
    [HideInInspector] public Sala sala;
    [HideInInspector] public Grid grid;
    [HideInInspector] public Tilemap groundTilemap;
    [HideInInspector] public Tilemap decoration1Tilemap;
    [HideInInspector] public Tilemap decoration2Tilemap;
    [HideInInspector] public Tilemap frontTilemap;
    [HideInInspector] public Tilemap minimapTilemap;

    /// <summary>
    /// A* cost of each cell of the room, indexed from the template's lower bound; 0 cannot be
    /// walked.
    /// </summary>
    [HideInInspector] public int[,] arrayPenalizacionMovimientoAEstrella;

    /// <summary>
    /// Called by DungeonBuilder once the prefab is instantiated and sala is set.
    /// </summary>
    public void Initialise(GameObject salaGameObject)
    {
        RellenarVariablesTilemap(salaGameObject);

        AnadirPuertasASala();

        RellenarPenalizacionMovimientoAEstrella();
    }

    /// <summary>
    /// Each tilemap is told apart by the tag of its GameObject.
    /// </summary>
    private void RellenarVariablesTilemap(GameObject salaGameObject)
    {
        grid = salaGameObject.GetComponentInChildren<Grid>();

        foreach (Tilemap tilemap in salaGameObject.GetComponentsInChildren<Tilemap>())
        {
            if (tilemap.gameObject.tag == "groundTilemap")
            {
                groundTilemap = tilemap;
            }
            else if (tilemap.gameObject.tag == "decoration1Tilemap")
            {
                decoration1Tilemap = tilemap;
            }
            else if (tilemap.gameObject.tag == "decoration2Tilemap")
            {
                decoration2Tilemap = tilemap;
            }
            else if (tilemap.gameObject.tag == "frontTilemap")
            {
                frontTilemap = tilemap;
            }
            else if (tilemap.gameObject.tag == "minimapTilemap")
            {
                minimapTilemap = tilemap;
            }
        }
    }

    /// <summary>
    /// Instancia la puerta de cada doorway conectado en su celda. Las puertas de la sala del boss
    /// empiezan bloqueadas hasta que GameManager las desbloquea en el bossStage.
    /// </summary>
    private void AnadirPuertasASala()
    {
        foreach (Doorway doorway in sala.listaPuertas)
        {
            if (doorway.doorPrefab != null && doorway.isConnected)
            {
                GameObject puertaGameObject = Instantiate(doorway.doorPrefab, gameObject.transform);

                puertaGameObject.transform.localPosition = new Vector3(doorway.position.x, doorway.position.y, 0f);

                Puerta puerta = puertaGameObject.GetComponent<Puerta>();

                if (sala.tipoNodoSala.esBossRoom)
                {
                    puerta.esPuertaBossRoom = true;

                    puerta.CerrarPuerta();
                }
            }
        }
    }

    /// <summary>
    /// Una celda con alguna baldosa no caminable no se puede andar; la ruta predilecta cuesta menos
    /// que las demás celdas.
    /// </summary>
    private void RellenarPenalizacionMovimientoAEstrella()
    {
        int ancho = sala.limiteSuperiorPlantilla.x - sala.limiteInferiorPlantilla.x + 1;
        int alto = sala.limiteSuperiorPlantilla.y - sala.limiteInferiorPlantilla.y + 1;

        arrayPenalizacionMovimientoAEstrella = new int[ancho, alto];

        Tilemap[] tilemapsConBaldosas = new Tilemap[] { groundTilemap, decoration1Tilemap, decoration2Tilemap, frontTilemap };

        for (int x = 0; x < ancho; x++)
        {
            for (int y = 0; y < alto; y++)
            {
                int penalizacion = Settings.costeMovimientoPorDefecto;

                Vector3Int celda = new Vector3Int(x + sala.limiteInferiorPlantilla.x, y + sala.limiteInferiorPlantilla.y, 0);

                foreach (Tilemap tilemap in tilemapsConBaldosas)
                {
                    TileBase baldosa = tilemap.GetTile(celda);

                    if (baldosa == null)
                    {
                        continue;
                    }

                    if (System.Array.IndexOf(GameResources.Instance.arrayBaldosasConColisionesNoCaminables, baldosa) >= 0)
                    {
                        penalizacion = 0;
                        break;
                    }

                    if (baldosa == GameResources.Instance.rutaBaldosasPredilectaPorEnemigos)
                    {
                        penalizacion = Settings.costeMovimientoRutaPredilecta;
                    }
                }

                arrayPenalizacionMovimientoAEstrella[x, y] = penalizacion;
            }
        }
    }

    /// <summary>
    /// Entering a room that is not the current one makes it the current room for every listener.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && sala != GameManager.Instance.GetSalaActual())
        {
            sala.estaVista = true;

            StaticEventHandler.LlamadaSalaCambiada(sala);
        }
    }

    /// <summary>
    /// Cierra todas las puertas de la sala
    /// </summary>
    public void BloquearPuertas()
    {
        foreach (Puerta puerta in GetComponentsInChildren<Puerta>())
        {
            puerta.CerrarPuerta();
        }
    }

    /// <summary>
    /// Desbloquea todas las puertas de la sala tras el retraso en segundos
    /// </summary>
    public void DesbloquearPuertas(float retrasoDesbloqueo)
    {
        StartCoroutine(RutinaDesbloquearPuertas(retrasoDesbloqueo));
    }

    private IEnumerator RutinaDesbloquearPuertas(float retrasoDesbloqueo)
    {
        if (retrasoDesbloqueo > 0f)
        {
            yield return new WaitForSeconds(retrasoDesbloqueo);
        }

        foreach (Puerta puerta in GetComponentsInChildren<Puerta>())
        {
            puerta.DesbloquearPuerta();
        }
    }
}
