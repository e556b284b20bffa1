using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persigue al personaje por una ruta A* de la sala actual mientras esté dentro de la distancia de
/// aggro; si no, o si no hay ruta, el enemigo se queda en idle.
/// </summary>
[RequireComponent(typeof(Enemigo))]
[DisallowMultipleComponent]
public class MovimientoEnemigo : MonoBehaviour
{
    [Tooltip("El SO contiene detalles como la velocidad de movimiento")]
    [SerializeField] private DetallesMovimientoSO detallesMovimiento;

    private Enemigo enemigo;

    private Stack<Vector3> rutaMovimiento = new Stack<Vector3>();

    private Vector3Int celdaPersonajeRuta;

    private float temporizadorReconstruccionRuta = 0f;

    private float velocidadMovimiento;

    private void Awake()
    {
        enemigo = GetComponent<Enemigo>();

        velocidadMovimiento = detallesMovimiento.GetVelocidadMovimiento();
    }

    /// <summary>
    /// The path is rebuilt at most every intervaloReconstruccionRuta seconds, and only once the
    /// player has changed cell or the last path is used up.
    /// </summary>
    private void Update()
    {
        temporizadorReconstruccionRuta -= Time.deltaTime;

        Vector3 posicionPersonaje = GameManager.Instance.GetPersonaje().GetPosicionPersonaje();

        if (Vector3.Distance(transform.position, posicionPersonaje) > enemigo.detallesEnemigo.distanciaAggro)
        {
            rutaMovimiento.Clear();
            return;
        }

        Sala salaActual = GameManager.Instance.GetSalaActual();
        Vector3Int celdaPersonaje = salaActual.salaInstanciada.grid.WorldToCell(posicionPersonaje);

        if (temporizadorReconstruccionRuta <= 0f && (celdaPersonaje != celdaPersonajeRuta || rutaMovimiento.Count == 0))
        {
            temporizadorReconstruccionRuta = Settings.intervaloReconstruccionRuta;
            celdaPersonajeRuta = celdaPersonaje;

            Vector3Int celdaEnemigo = salaActual.salaInstanciada.grid.WorldToCell(transform.position);

            rutaMovimiento = AEstrella.ConstruirRuta(salaActual, celdaEnemigo, celdaPersonaje) ?? new Stack<Vector3>();
        }
    }

    /// <summary>
    /// One step toward the next point of the path each physics step.
    /// </summary>
    private void FixedUpdate()
    {
        // Quitar los puntos de la ruta ya alcanzados
        while (rutaMovimiento.Count > 0 && Vector3.Distance(transform.position, rutaMovimiento.Peek()) < 0.2f)
        {
            rutaMovimiento.Pop();
        }

        if (rutaMovimiento.Count == 0)
        {
            enemigo.idleEvent.LlamadaIdleEvent();
            return;
        }

        Vector3 siguientePosicion = rutaMovimiento.Peek();

        enemigo.movimientoAPosicionEvent.LlamadaMovimientoAPosicionEvent(siguientePosicion, transform.position, velocidadMovimiento, siguientePosicion - transform.position);
    }
}
