/*
 * Debug spawner: on every room change it destroys the enemies it spawned earlier and rebuilds a
 * random picker from the new room's template enemy list. Each press of T instantiates one picked
 * enemy at the spawn position nearest the mouse.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestSpawnEnemigos : MonoBehaviour
{
    private List<GameObject> listaEnemigosInstanciados = new List<GameObject>();
    private List<ObjetosSpawneablesPorNivel<DetallesEnemigoSO>> listaSpawnNivelesTest;
    private ObjetosSpawneablesAleatorios<DetallesEnemigoSO> enemigoAleatorioHelperClass;

    private void OnEnable()
    {
        StaticEventHandler.EnSalaCambiada += StaticEventHandler_EnSalaCambiada;
    }

    private void OnDisable()
    {
        StaticEventHandler.EnSalaCambiada -= StaticEventHandler_EnSalaCambiada;
    }

    private void StaticEventHandler_EnSalaCambiada(SalaCambiadaEventArgs salaCambiadaEventArgs)
    {
        // DESTRUIR LOS ENEMIGOS INSTANCIADOS ANTERIORES
        if (listaEnemigosInstanciados != null && listaEnemigosInstanciados.Count > 0)
        {
            foreach (GameObject enemigo in listaEnemigosInstanciados)
            {
                Destroy(enemigo);
            }
        }

        // The template is looked up by the room's template id; when none is found, the previous
        // picker is kept.
        RoomTemplateSO roomTemplateSO = DungeonBuilder.Instance.GetRoomTemplate(salaCambiadaEventArgs.sala.idPlantilla);
 
        if (roomTemplateSO != null)
        {
            listaSpawnNivelesTest = roomTemplateSO.listaEnemigosPorNivel;
            
            enemigoAleatorioHelperClass = new ObjetosSpawneablesAleatorios<DetallesEnemigoSO>(listaSpawnNivelesTest);
        }
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.T))
        {
            DetallesEnemigoSO enemigoTest = enemigoAleatorioHelperClass.GetObjeto();

            // A null pick spawns nothing; spawned objects are recorded so the next room change can
            // destroy them.
            if (enemigoTest != null)
            {
                listaEnemigosInstanciados.Add(Instantiate(enemigoTest.prefabEnemigo, HelperUtilities.GetPosicionSpawnMasCercana(HelperUtilities.GetPosicionMouseWorld()), Quaternion.identity));
            }
        }
    }
}
