using UnityEngine;

/// <summary>
/// Projectile that moves along a fixed direction each frame and deactivates itself when its range
/// is used up or when it enters any trigger. It is reused: InicializarMunicion resets its state and
/// reactivates it.
/// </summary>
public class Municion : MonoBehaviour, IDisparable
{
    #region Cabecera Tooltip
    [Tooltip("Rellenar con el componente hijo TrileRenderer")]
    #endregion Cabecera Tooltip
    #region Etiqueta
    [SerializeField] private TrailRenderer trailRenderer;
    #endregion Etiqueta
    private float rangoMunicion;
    private float velocidadMunicion;
    private Vector3 vectorDireccionDisparo;
    private float anguloDireccionDisparo;
    private SpriteRenderer spriteRenderer;
    private DetallesMunicionSO detallesMunicion;
    private float tiempoCargaMunicion;
    private bool isMunicionMaterialEstablecido = false;
    private bool overrideMovimientoMunicion = false;
    private bool isColisionando = false;


    private void Awake()
    {
        //Obtener el componente SpriteRender del gameobject bala
        spriteRenderer = GetComponent<SpriteRenderer>();
    }// Update is called once per frame
    private void Update()
    {

        // Si la bala está en la cuenta atrás de material, salir
        if (tiempoCargaMunicion > 0)
        {
            // While charging, the projectile stays in place and keeps the charge material. It
            // starts moving only once the countdown reaches zero.
            tiempoCargaMunicion -= Time.deltaTime;
            return;
        }

        // comprobar si hay que cambiar el material de la bala
        if (!isMunicionMaterialEstablecido)
        {
            // Runs once after the charge ends. The flag stops the material being reassigned every
            // frame.
            SetMaterialMunicion(detallesMunicion.materialMunicion);
            isMunicionMaterialEstablecido = true;
        }

        // Step for this frame. For example, speed 10 at deltaTime 0.02 moves 0.2 units.
        Vector3 distanciaIncremento = vectorDireccionDisparo * velocidadMunicion * Time.deltaTime;
        transform.position += distanciaIncremento;

        // Range is measured as distance travelled, so the final frame can carry the projectile up
        // to one step past it.
        rangoMunicion -= distanciaIncremento.magnitude;

        if (rangoMunicion < 0)
        {
            DeshabilitarMunicion();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // After a hit has dealt damage, later trigger calls are ignored until InicializarMunicion
        // clears the flag.
        if (isColisionando)
        {
            return;
        }
        HacerDano(collision);
        // Any trigger deactivates the projectile, including ones without Vida.
        DeshabilitarMunicion();
    }

    private void HacerDano(Collider2D collision)
    {
        //Hacer daño al objeto colisionado si tiene vida
        Vida vida = collision.GetComponent<Vida>();
        if (vida != null)
        {
            isColisionando = true;
            vida.RecibirDano(detallesMunicion.danoMunicion);
        }
    }

    public void InicializarMunicion(DetallesMunicionSO detallesMunicion, float anguloAim, float anguloAimArma, float velocidadMunicion, Vector3 vectorDireccionAimArma, bool overrideMovimietoMunicion = false)
    {
        this.detallesMunicion = detallesMunicion;

        // Cleared on every launch because the object is reused after a hit.
        isColisionando = false;
        // Establecer Dirección de disparo
        SetDireccionDisparo(detallesMunicion,anguloAim , anguloAimArma, vectorDireccionAimArma);

        // Poner sprite
        spriteRenderer.sprite = detallesMunicion.spriteMunicion;

        // Establecer Material Bala
        if (detallesMunicion.tiempoCargaMunicion > 0f)
        {
            tiempoCargaMunicion = detallesMunicion.tiempoCargaMunicion;
            SetMaterialMunicion(detallesMunicion.materialCargaMunicion);
            // Left false so Update switches to the normal material when the charge time runs out.
            isMunicionMaterialEstablecido = false;
        }
        else
        {
            tiempoCargaMunicion = 0f;
            SetMaterialMunicion(detallesMunicion.materialMunicion);
            isMunicionMaterialEstablecido = true;
        }

        // Establecer rango
        rangoMunicion = detallesMunicion.rangoMunicion;

        // Set velocidad
        this.velocidadMunicion = velocidadMunicion;

        overrideMovimientoMunicion = overrideMovimietoMunicion;

        // Activar gameobject de bala
        gameObject.SetActive(true);

        // Establecer trazo de bala
        if (detallesMunicion.esTrazoMunicion)
        {
            trailRenderer.gameObject.SetActive(true);
            trailRenderer.emitting = true;
            trailRenderer.material = detallesMunicion.materialTrazoMunicion;
            trailRenderer.startWidth = detallesMunicion.anchoInicialTrazoMunicion;
            trailRenderer.endWidth = detallesMunicion.anchoFinalTrazoMunicion;
            trailRenderer.time = detallesMunicion.tiempoTrazoMunicion;
        }
        else
        {
            // Emission is stopped before the trail object is turned off.
            trailRenderer.emitting = false;
            trailRenderer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Establecer la dirección e ángulo de la municion, disparo recto o en una dirección aleatoria =+ dispersión de municion
    /// </summary>
    /// <param name="detallesMunicion"></param>
    /// <param name="anguloAim">usar este ángulo si la distancia de aim es menor que 3.5, sino usar ángulo de arma</param>
    /// <param name="anguloAimArma"></param>
    /// <param name="vectorDireccionAimArma"></param>
    public void SetDireccionDisparo(DetallesMunicionSO detallesMunicion, float anguloAim, float anguloAimArma, Vector3 vectorDireccionAimArma)
    {
        // Calcular dispersión difinitiva de municion
        float dispersionMunicion = Random.Range(detallesMunicion.minDispersionMunicion, detallesMunicion.maxDispersionMunicion);
        // The int overload excludes the upper bound, so this gives -1 or 1.
        int direccionDispersion = Random.Range(0, 2) * 2 - 1;

        // An aim vector shorter than 3.5 uses anguloAim; anything longer uses the weapon angle.
        if (vectorDireccionAimArma.magnitude < 3.5f)
        {
            anguloDireccionDisparo = anguloAim;
        }
        else
        {
            anguloDireccionDisparo = anguloAimArma;
        }

        // For example, an angle of 90 with dispersion 2 and direction -1 gives 88.
        anguloDireccionDisparo += direccionDispersion * dispersionMunicion;

        // Cambiar angulo de rotación de la bala
        transform.eulerAngles = new Vector3(0f, 0f, anguloDireccionDisparo);
        // Set direccion
        vectorDireccionDisparo = HelperUtilities.GetVectorDireccionDeAngulo(anguloDireccionDisparo);
    }

    private void DeshabilitarMunicion()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Establecer el Material Municion
    /// </summary>
    /// <param name="material"></param>
    public void SetMaterialMunicion(Material material)
    {
        spriteRenderer.material = material;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
}
