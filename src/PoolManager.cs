/*
 * Keeps reusable inactive copies of prefabs. At Start it instantiates tamanoPool copies of each
 * configured prefab under an anchor object and queues the component named by tipoComponente from
 * each copy. The queue is keyed by the prefab's instance ID. ReutilizarComponente hands out the
 * copies in rotation, already deactivated and moved to the requested pose, and leaves activation
 * to the caller.
 */
using System;

using System.Collections.Generic;

using UnityEngine;



[DisallowMultipleComponent]


public class PoolManager : SingletonMonoBehaviour<PoolManager>
{

    #region Tooltip

    [Tooltip("Rellenar el array con los prefabs que se quieran añadir a la pool, y especifica el numerode Game Objects que se crearan en el tamano Pool")]

    #endregion Tooltip

    [SerializeField] private Pool[] arrayPool = null;

    private Dictionary<int, Queue<Component>> diccionarioPool = new Dictionary<int, Queue<Component>>();

    private Transform transformObjetosPool;



    private void Start()

    {

        transformObjetosPool = gameObject.transform;



        for (int i = 0; i < arrayPool.Length; i++)

        {

            CrearPool(arrayPool[i].prefab, arrayPool[i].tamanoPool, arrayPool[i].tipoComponente); 

        }

    }



    private void CrearPool(GameObject prefab, int tamanoPool, string tipoComponente)

    {

        // The key is the prefab asset's instance ID, so callers must pass the same prefab
        // reference that was configured here.
        int poolKey = prefab.GetInstanceID();



        // An anchor object is created even when the prefab already has a pool.
        GameObject parentGameObject = new GameObject(prefab.name + "Anchor");

        parentGameObject.transform.SetParent(transformObjetosPool);



        // A prefab listed twice keeps only its first pool and size.
        if (!diccionarioPool.ContainsKey(poolKey))

        {

            diccionarioPool.Add(poolKey, new Queue<Component>());

            

            for (int i = 0; i < tamanoPool; i++)

            {

                GameObject newObject = Instantiate(prefab, parentGameObject.transform);

                newObject.SetActive(false);



                // Type.GetType resolves tipoComponente from its name, and GetComponent then takes
                // that component from each new instance.
                diccionarioPool[poolKey].Enqueue(newObject.GetComponent(Type.GetType(tipoComponente)));

            }



        }

    }



    public Component ReutilizarComponente(GameObject prefab, Vector3 posicion, Quaternion rotacion)

    {

        int poolKey = prefab.GetInstanceID();

        if (diccionarioPool.ContainsKey(poolKey))

        { 

            Component componenteAReutilizar = GetComponenteDePool(poolKey);

            ResetearObjeto(posicion, rotacion, componenteAReutilizar, prefab);

            return componenteAReutilizar;

        }

        else

        {

            Debug.Log("No object pool For" + prefab);

            // Returns null when the prefab has no pool, so callers must check the result.
            return null;

        }

    }



    private Component GetComponenteDePool(int poolKey)

    {

        // Moving the item straight to the back makes the queue a ring. With a pool of 3, the
        // fourth request gets the first object again even if it is still active, and that object
        // is deactivated here.
        Component componenteAReutilizar = diccionarioPool[poolKey].Dequeue();

        diccionarioPool[poolKey].Enqueue(componenteAReutilizar);



        if (componenteAReutilizar.gameObject.activeSelf == true)

        {

            componenteAReutilizar.gameObject.SetActive(false);

        }



        return componenteAReutilizar;



    }


    public void ResetearObjeto(Vector3 posicion, Quaternion rotacion, Component componenteAReutilizar, GameObject prefab)
    {
        componenteAReutilizar.transform.position = posicion;
        componenteAReutilizar.transform.rotation = rotacion;

        // Scale is reset to the prefab's own scale, undoing any scaling applied during earlier
        // use.
        componenteAReutilizar.transform.localScale = prefab.transform.localScale;



    }



    /// <summary>
    /// One Inspector entry: the number of copies to create, the prefab, and the name of the
    /// component type to return for each copy.
    /// </summary>
    [Serializable]

    public struct Pool

    {

        public int tamanoPool;

        public GameObject prefab;

        public string tipoComponente;

    }


}
