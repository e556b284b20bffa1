using UnityEngine;


/// <summary>
/// Removes the object when its EventoDestruccion is raised.
/// </summary>
[RequireComponent(typeof(EventoDestruccion))]
[DisallowMultipleComponent]
public class Destruccion : MonoBehaviour
{
    private EventoDestruccion eventoDestruccion;

    private void Awake()
    {
        eventoDestruccion = GetComponent<EventoDestruccion>();
    }

    private void OnEnable()
    {
        // Subscription follows enable state. Once the object is deactivated below, OnDisable
        // unsubscribes it, and further events are ignored until it is re-enabled.
        eventoDestruccion.EnDestruccion += EventoDestruccion_EnDestruccion;
    }

    private void OnDisable()
    {
        eventoDestruccion.EnDestruccion -= EventoDestruccion_EnDestruccion;
    }

    /// <summary>
    /// Gestiona el evento de destrucción
    /// </summary>
    public void EventoDestruccion_EnDestruccion(EventoDestruccion eventoDestruccion, EventoDestruccionArgs eventoDestruccionArgs)
    {
        // En caso de que el personaje se haya muerto, desactiva el objeto
        if (eventoDestruccionArgs.personajeMuerto)
        {
            // When personajeMuerto is true, the object is deactivated rather than destroyed, so it
            // still exists and references to it remain valid.
            this.gameObject.SetActive(false);
        }
        else
        {
            // En caso de que no, destruye al enemigo
            Destroy(this.gameObject);
        }
    }
}
