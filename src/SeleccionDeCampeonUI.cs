/*
 * Builds a horizontal row of character previews, one per entry in the shared character-details
 * list, and lets the player step through them. Each step writes the chosen details into the shared
 * current-character asset and slides the row's container so the chosen preview ends up at its
 * origin. The name typed by the player is stored in the same asset in upper case. The index starts
 * at zero, so the first entry is the one selected when Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class SeleccionDeCampeonUI : MonoBehaviour
{
    [Tooltip("Rellenar con el objeto : Seleccion de personaje ")]
    [SerializeField] private Transform seleccionDePersonaje;

    [Tooltip("Rellenar con el TMPro InputNombrePersonaje")]
    [SerializeField] private TMP_InputField inputNombrePersonaje;

    private List<GameObject> listaPersonajesCampeonesGameObject = new List<GameObject>();
    /// <summary>
    /// Spacing in local units between previews; the same value places each preview in Start and
    /// computes the scroll target, so both stay in step.
    /// </summary>
    private float offset = 4f;

    private List<DetallesPersonajeSO> detallesPersonaje;
    private GameObject prefabSeleccionDePersonaje;
    private PersonajeActualSO personajeActual;
    private Coroutine coroutine;

    /// <summary>
    /// Starts at 0 and is kept within 0 to Count - 1 by the guards in SiguientePersonaje and
    /// PersonajeAnterior.
    /// </summary>
    private int indicePersonajeSeleccionado; 


    private void Awake()
    {
        prefabSeleccionDePersonaje = GameResources.Instance.prefabSeleccionPersonaje;

        // obtener lista de detalles de los personajes.
        detallesPersonaje = GameResources.Instance.listadetallesPersonaje;

        // Establecer el personaje actual desde la SO Instance
        personajeActual = GameResources.Instance.personajeActual;


    }

    private void Start()
    {
        for(int i = 0; i < detallesPersonaje.Count; i++)
        {
            // Crear seleccion personaje prefab
            GameObject seleccionDePersonaje =  Instantiate(prefabSeleccionDePersonaje, this.seleccionDePersonaje);

            listaPersonajesCampeonesGameObject.Add(seleccionDePersonaje);

            // Example: with offset 4, the third preview (i = 2) sits at x = 8 inside the
            // container.
            seleccionDePersonaje.transform.localPosition = new Vector3(offset * i, 0f, 0f);

            RellenarDetallesPersonaje(seleccionDePersonaje.GetComponent<SeleccionPersonajeUI>(), detallesPersonaje[i]);
        }

        inputNombrePersonaje.text = personajeActual.nombrePersonaje;

        // Writes a selection into the shared asset even if the player never presses next or
        // previous.
        personajeActual.detallesPersonaje = detallesPersonaje[indicePersonajeSeleccionado];

    }

    /// <summary>
    /// Rellena los detalles de los componentes de IU para la referencia de la escena de elección
    /// personaje
    /// </summary>
    private void RellenarDetallesPersonaje(SeleccionPersonajeUI seleccionPersonaje, DetallesPersonajeSO detallesPersonaje)
    {

        seleccionPersonaje.spriteRendererManoPersonaje.sprite = detallesPersonaje.spriteManoPersonaje;

        // Both hand renderers receive the same hand sprite.
        seleccionPersonaje.spriteRendererManoPersonajeSinArma.sprite = detallesPersonaje.spriteManoPersonaje;

        seleccionPersonaje.spriteRendererArmaPersonaje.sprite = detallesPersonaje.armaInicial.spriteArma;

        seleccionPersonaje.animator.runtimeAnimatorController = detallesPersonaje.controladorDeAnimacionPersonaje;
    }

    /// <summary>
    /// Se Encarga de seleccionar al siguiente personaje 
    /// </summary>
    public void SiguientePersonaje()
    {
        // At the last entry the call does nothing, so the selection does not wrap around.
        if (indicePersonajeSeleccionado >= detallesPersonaje.Count - 1)
        {
            return;
        }

        indicePersonajeSeleccionado++;
        personajeActual.detallesPersonaje = detallesPersonaje[indicePersonajeSeleccionado];

        MoverParaSeleccionarPersonaje(indicePersonajeSeleccionado);
    }

    /// <summary>
    /// Se encarga de seleccionar el anterior personaje
    /// </summary>
    public void PersonajeAnterior()
    {
        if (indicePersonajeSeleccionado == 0)
        {
            return;
        }

        indicePersonajeSeleccionado--;
        personajeActual.detallesPersonaje = detallesPersonaje[indicePersonajeSeleccionado];

        MoverParaSeleccionarPersonaje(indicePersonajeSeleccionado);
    }

    /// <summary>
    /// Mover al personaje seleccionado en el centro de la pantalla
    /// </summary>
    private void MoverParaSeleccionarPersonaje(int index)
    {
        // Stopping the running slide before starting a new one keeps two coroutines from moving
        // the container at once when the buttons are pressed quickly.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        coroutine =  StartCoroutine(MoverAPersonajeSeleccionado(index));
    }

    private IEnumerator MoverAPersonajeSeleccionado(int index)
    {
        float currentLocalXPosition = seleccionDePersonaje.localPosition.x;
        // The target shifts the container left by the preview's offset times the container's own
        // scale. Example: index 2, offset 4, scale 1 gives -8, cancelling that preview's +8.
        float targetLocalXPosition = index * offset * seleccionDePersonaje.localScale.x * -1f;

        while(Mathf.Abs(currentLocalXPosition - targetLocalXPosition) > 0.01f)
        {
            // Each frame closes the fraction Time.deltaTime * 10 of the remaining gap, so the
            // motion eases out as it nears the target.
            currentLocalXPosition = Mathf.Lerp(currentLocalXPosition, targetLocalXPosition, Time.deltaTime * 10f);

            seleccionDePersonaje.localPosition = new Vector3(currentLocalXPosition, seleccionDePersonaje.localPosition.y, 0f);

            yield return null;
        }


        // Snaps to the exact target to remove the leftover gap of up to 0.01.
        seleccionDePersonaje.localPosition = new Vector3(targetLocalXPosition, seleccionDePersonaje.localPosition.y, 0f);
    }

    /// <summary>
    /// Establecer el personaje Nombre a lo que se ha rellenado en el input field de Unity
    /// </summary>
    public void ActualizarNombrePersonaje()
    { 
        // Upper-cases the field's own text so the displayed and stored names match.
        inputNombrePersonaje.text = inputNombrePersonaje.text.ToUpper();

        personajeActual.nombrePersonaje = inputNombrePersonaje.text;
    }



}
