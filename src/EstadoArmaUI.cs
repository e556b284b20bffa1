using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays the active weapon's sprite, name, ammo count, loaded-round icons, reload bar and
/// blinking reload warning, all driven by events from the player's character.
/// </summary>
public class EstadoArmaUI : MonoBehaviour
{
    [SerializeField] private List<GameObject> listaIconosMunicion = new List<GameObject>();

    [Space(10)]
    [Header("REFERENCIAS A OBJETOS")]
    [Tooltip("Rellenar con el componente de imagen en el hijo de Imagen Arma")]
    [SerializeField] private Image imagenArma;

    [Tooltip("Rellenar con el transform del hijo HolderMunicion")]
    [SerializeField] private Transform ammoHolderTransform;

    [Tooltip("Rellenar con el Text Mex Pro del hijo TextoRecargar")]
    [SerializeField] private TextMeshProUGUI textoRecargar;

    [Tooltip("Rellenar con el Text Mex Pro del hijo textoNombreArma")]
    [SerializeField] private TextMeshProUGUI textoNombreArma;

    [Tooltip("Rellenar con el Text Mex Pro del hijo MunicionRestanteTexto")]
    [SerializeField] private TextMeshProUGUI textoMunicionRestante;

    [Tooltip("Rellenar con el RectTransform del hijo del objeto BARRARECARGA")]
    [SerializeField] private Transform barraRecarga;

    [Tooltip("Rellenar con la Imagen del hijo del objeto ImagenBarra")]
    [SerializeField] private Image imagenBarra;

    private Personaje personaje;
    private Coroutine recargarArmaCoroutine;
    private Coroutine spamTextoRecargarCoroutine;


    /// <summary>
    /// The character is fetched in Awake because OnEnable runs right after it and subscribes to its
    /// events. GameManager.Instance must already exist at this point.
    /// </summary>
    private void Awake()
    {
        personaje = GameManager.Instance.GetPersonaje();
    }

    private void OnEnable()
    {
        // Suscribirse  a los eventos
        personaje.setArmaActivaEvent.EnSetArmaActiva += SetArmaActivaEvent_EnSetArmaActiva;
        personaje.armaDisparadaEvent.EnArmaDisparada += ArmaDisparadaEvent_EnArmaDisparada;
        personaje.recargarArmaEvent.EnRcargaArma += RecargarArmaEvent_EnRcargaArma;
        personaje.armaRecargadaEvent.EnArmaRecargada += ArmaRecargadaEvent_EnArmaRecargada;
    }

    private void OnDisable()
    {
        // Desuscribirme de los eventos
        personaje.setArmaActivaEvent.EnSetArmaActiva -= SetArmaActivaEvent_EnSetArmaActiva;
        personaje.armaDisparadaEvent.EnArmaDisparada -= ArmaDisparadaEvent_EnArmaDisparada;
        personaje.recargarArmaEvent.EnRcargaArma -= RecargarArmaEvent_EnRcargaArma;
        personaje.armaRecargadaEvent.EnArmaRecargada -= ArmaRecargadaEvent_EnArmaRecargada;

    }

    private void Start()
    {

        // The first weapon is drawn here because no set-active event reaches this component before
        // it subscribes.
        SetArmaActiva(personaje.armaActiva.GetArmaActual());

    }

    /// <summary>
    /// Gestiona el evento SetArmaActivaEvento
    /// </summary>
    private void SetArmaActivaEvent_EnSetArmaActiva(SetArmaActivaEvent setArmaActivaEvent, SetArmaActivaEventArgs setArmaActivaEventArgs)
    { 
        SetArmaActiva(setArmaActivaEventArgs.arma); 
    }

    /// <summary>
    /// Gestiona el evento armaDisparadaEvento
    /// </summary> 
    private void ArmaDisparadaEvent_EnArmaDisparada(ArmaDisparadaEvent armaDisparadaEvent, ArmaDisparadaEventArgs armaDisparadaEventArgs)
    { 
        ArmaDisparada(armaDisparadaEventArgs.arma); 
    }

    /// <summary>
    /// Gestiona el arma que se ha disparado
    /// </summary>
    private void ArmaDisparada(Arma arma)
    {
        UpdateTextoMunicion(arma);

        UpdateIconosMunicionCargada(arma);

        UpdateTextoRecarga(arma);
    }

    /// <summary>
    /// Gestiona el evento recargarArmaEvento
    /// </summary>  
    private void RecargarArmaEvent_EnRcargaArma(RecargarArmaEvent recargarArmaEvent, RecargarArmaEventArgs recargarArmaEventArgs)
    { 
        UpdateBarraRecargaArma(recargarArmaEventArgs.arma); 
    }

    /// <summary>
    /// Gestiona el evento ArmaRecargadaEvento
    /// </summary>
    private void ArmaRecargadaEvent_EnArmaRecargada(ArmaRecargadaEvent armaRecargadaEvent, ArmaRecargadaEventArgs armaRecargadaEventArgs)
    { 
        ArmaRecargada(armaRecargadaEventArgs.arma); 
    }

    /// <summary>
    /// Actualiza arma que se ha recargado
    /// </summary>
    private void ArmaRecargada(Arma arma)
    {
        // Only the currently active weapon refreshes the display. A background weapon that
        // finishes reloading leaves the UI untouched.
        if (personaje.armaActiva.GetArmaActual() == arma)
        {
            UpdateTextoMunicion(arma); 

            UpdateIconosMunicionCargada(arma);

            UpdateTextoRecarga(arma);

            // Returns the bar to full green and stops any running bar coroutine.
            ReiniciarBarraRecargaArma();
        }
    }

    /// <summary>
    /// Cambia el valor de un arma activa
    /// </summary>
    private void SetArmaActiva(Arma arma)
    {
        UpdateImagenArmaActiva(arma.detallesArma);

        UpdateNombreArmaActica(arma);

        UpdateTextoMunicion(arma);

        UpdateIconosMunicionCargada(arma);

        // If the player switches to a weapon that is mid-reload, the bar resumes from that
        // weapon's current progress instead of showing full.
        if (arma.isArmaRecargando)
        {
            // Si el arma está recargando, la barra de recarga muestra su progreso.
            UpdateBarraRecargaArma(arma);
        }
        else
        {
            // En caso de que no se esté recargando el Ui muestra la barra de recarga por defecto.
            ReiniciarBarraRecargaArma();
        }


        // Actualizar texto recarga.
        UpdateTextoRecarga(arma);



    }

    /// <summary>
    /// Establecer los detalles de un arma activa.
    /// </summary>
    private void UpdateImagenArmaActiva(DetallesArmaSO detallesArma)
    {

        imagenArma.sprite = detallesArma.spriteArma;
    }

    /// <summary>
    /// Establecer los detalles de un arma en activo Nombre.
    /// </summary>
    private void UpdateNombreArmaActica(Arma arma)
    {
        // For example, slot 2 and name "Rifle" give "(2)RIFLE".
        textoNombreArma.text = "(" + arma.listaPosicionArma.ToString() + ")" + arma.detallesArma.nombreArma.ToUpper();
    }

    /// <summary>
    /// Establecer la visualización de la munición  para un arma.
    /// En el caso de las armas de municion infinita permanece la cantidad
    /// máxima de munición actual infinita.
    /// </summary>
    private void UpdateTextoMunicion(Arma arma)
    {
        // Infinite-ammo weapons skip the "remaining / max" text.
        if (arma.detallesArma.tieneMunicionInfinita)
        {
            textoMunicionRestante.text = "MUNICION INFINITA";
            return;
        }

        textoMunicionRestante.text = arma.municionRestanteArma.ToString()
                     + " / " + arma.detallesArma.cantidadMaximaMunicion.ToString();
    }

    /// <summary>
    /// Actualiza los iconos de la munición cargada
    /// </summary>
    private void UpdateIconosMunicionCargada(Arma arma)
    {
        // Icons are destroyed and rebuilt on every update rather than adjusted, so the list always
        // matches the magazine count exactly.
        LimpiarIconosMunicionCargada();

        for (int i = 0; i < arma.municionRestanteEnCargador; i++)
        {
            GameObject icono = Instantiate(GameResources.Instance.prefabIconoMunicion, ammoHolderTransform);

            // Icons stack upward 4 units apart. A magazine of 6 places them at y = 0, 4, 8, 12,
            // 16, 20. A count of 0 or less creates none.
            icono.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 4f * i);

            listaIconosMunicion.Add(icono);
        }
    }

    /// <summary>
    /// Destroyed icons must also be removed from the list, or the next rebuild would call Destroy
    /// on stale entries.
    /// </summary>
    private void LimpiarIconosMunicionCargada()
    {
        foreach (GameObject icono in listaIconosMunicion)
        {
            Destroy(icono);
        }

        listaIconosMunicion.Clear();
    }

    /// <summary>
    /// Actualiza la barra de recarga de un arma donde la barra de recarga se va llenando con el progreso del Arma recargandose
    /// </summary>
    private void UpdateBarraRecargaArma(Arma arma)
    {
        // Si el arma tiene un cargador infinito no hay recarga, simplemente sal
        if (arma.detallesArma.capacidadCargadorInfinita)
            return;

        // Parar coroutina.
        StopRecargarArmaCoriutine();

        // Actualizar texto recargar.
        UpdateTextoRecarga(arma);

        // Iniciar coroutina para actualizar la barra de recarga,
        recargarArmaCoroutine = StartCoroutine(UpdateBarraRecargaRoutine(arma));
    }

    /// <summary>
    /// Actualiza la barra de la recarga de un arma
    /// </summary> 
    private IEnumerator UpdateBarraRecargaRoutine(Arma armaActual)
    {

        // InCialiar el color de la barra
        imagenBarra.color = Color.red;

        // Actualiza la barra de recarga
        while (armaActual.isArmaRecargando)
        {
            // The bar width is the ratio of the weapon's reload timer to its configured reload
            // time. For example, 0.5 / 2 gives a scale of 0.25.
            float barrRecargaWitdth = armaActual.tiempoRecargaArma / armaActual.detallesArma.tiempoRecargaArma;

            barraRecarga.transform.localScale = new Vector3(barrRecargaWitdth, 1f, 1f);

            // Updates once per frame. When reloading ends, the bar stays where it last was until
            // ReiniciarBarraRecargaArma resets it.
            yield return null;
        }



    }

    /// <summary>
    /// Inicializa la barra de recarga de un arma en la posición máxima.
    /// </summary>
    private void ReiniciarBarraRecargaArma()
    {
        // Parar coroutina
        StopRecargarArmaCoriutine();


        // Poner la barra de recarga en verde y a tamaño completo
        imagenBarra.color = Color.green;

        barraRecarga.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Detener la coroutina que está actualizando la barra de recarga.
    /// </summary>
    private void StopRecargarArmaCoriutine()
    {
        if (recargarArmaCoroutine != null)
        {
            StopCoroutine(recargarArmaCoroutine);
        }

    }

    /// <summary>
    /// Actualiza la visualización de un arma 
    /// del texto recargar cuando un arma esta vacía
    /// </summary> 
    private void UpdateTextoRecarga(Arma arma)
    {
        // Evaluated as (finite magazine AND magazine empty) OR reloading. The warning therefore
        // shows while reloading even on infinite-magazine weapons, and turns the bar red when the
        // magazine is simply empty.
        if ((arma.detallesArma.capacidadCargadorInfinita == false) && (arma.municionRestanteEnCargador <= 0) || arma.isArmaRecargando)
        {
            imagenBarra.color = Color.red;

            StopSpamTextoRecargarCoroutine();

            // The blink restarts from the "on" state on every call, such as after each shot on an
            // empty weapon.
            spamTextoRecargarCoroutine = StartCoroutine(StartSpamTextoRecargarCoroutine());

        }
        else
        {
            StopRecargarSpamTexto();
        }
    }

    /// <summary>
    /// Hace spam a el mensaje de texto recarga.
    /// </summary>
    private IEnumerator StartSpamTextoRecargarCoroutine()
    {
        while (true)
        {
            textoRecargar.text = "ILLO RECARGA";

            // Each phase lasts 0.3 s, giving a 0.6 s blink period. WaitForSeconds uses scaled
            // time, so the blink freezes while Time.timeScale is 0.
            yield return new WaitForSeconds(0.3f);

            textoRecargar.text = "";

            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Se encarga de parar la coroutina que se encarga de hacer 
    /// spam al texto de recargar el arma
    /// </summary>
    private void StopRecargarSpamTexto()
    {
        StopSpamTextoRecargarCoroutine();

        // The text is cleared here because stopping the coroutine can leave it in its visible
        // phase.
        textoRecargar.text = "";
    }

    /// <summary>
    /// Detener la coroutina que aparece el texto de recargar.
    /// </summary>
    private void StopSpamTextoRecargarCoroutine()
    {
        if (spamTextoRecargarCoroutine != null)
        {
            StopCoroutine(spamTextoRecargarCoroutine);
        }

    }
}
