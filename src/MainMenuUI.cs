/*
 * Runs the main menu. It keeps the character-selection scene loaded additively beside the menu and
 * swaps it for the instructions scene and back, toggling which buttons are visible. It can also
 * leave for the game scene or quit. A flag records whether the instructions scene is loaded, so
 * the way back only unloads it when it is there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuUI : MonoBehaviour
{
    [Space(10)]
    [Header("REFERENCIAS A OBJETOS")]
    [Tooltip("Rellenar con el Boton: 'BotonPlay")]
    [SerializeField] private GameObject botonPlay;

    [Tooltip("Rellenar con el Boton 'Salir'")]
    [SerializeField] private GameObject botonSalir;

    [Tooltip("Rellenar con el boto Instrucciones")]
    [SerializeField] private GameObject botonInstrucciones;

    [Tooltip("Rellenar con el boton Volver al MenU PRINCIPAL")]
    [SerializeField] private GameObject botonVolverMenuPrincipal;

    /// <summary>
    /// Set to true only by CargarInstrucciones and cleared on the way back, so UnloadSceneAsync is
    /// only called for the instructions scene while it is loaded.
    /// </summary>
    private bool esEscenaInstruccionCargada;
    void Start()
    {
        // Additive mode keeps this menu scene and its buttons alive alongside the selection
        // screen.
        SceneManager.LoadScene("SeleccionPersonajeScene", LoadSceneMode.Additive);

        botonVolverMenuPrincipal.SetActive(false);
    }


    /// <summary>
    /// Lanza al Main scene 
    /// </summary>
    public void PlayGame()
    {
        // With no mode given, the load is single, so the menu and any additive scene it had loaded
        // are replaced.
        SceneManager.LoadScene("MainScene");
    }

    /// <summary>
    /// carga  la seleccion personaje scene
    /// </summary>
    public void CargarSeleccionCampeon()
    {
        botonVolverMenuPrincipal.SetActive(false);

        if (esEscenaInstruccionCargada)
        {
            SceneManager.UnloadSceneAsync("InstruccionesScene");

            esEscenaInstruccionCargada = false;
        }
        botonPlay.SetActive(true);

        botonSalir.SetActive(true);

        botonInstrucciones.SetActive(true);
        // Carga la escena de seleccion de personaje
        SceneManager.LoadScene("SeleccionPersonajeScene", LoadSceneMode.Additive);
    }

    /// <summary>
    /// Carga el main instrucciones scene
    /// </summary>
    public void CargarInstrucciones()
    {
        botonPlay.SetActive(false);

        botonSalir.SetActive(false);

        botonInstrucciones.SetActive(false); 

        botonVolverMenuPrincipal.SetActive(true);

        esEscenaInstruccionCargada = true;

        // The selection scene is removed before the instructions scene is added, so only one of
        // the two sits beside the menu at a time.
        SceneManager.UnloadSceneAsync("SeleccionPersonajeScene");
        SceneManager.LoadScene("InstruccionesScene", LoadSceneMode.Additive);

    }

    /// <summary>
    /// Cierra el juego
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }
}
