using UnityEngine;
using UnityEngine.SceneManagement;

public class UIMenuPausa : MonoBehaviour
{
    /// <summary>
    /// Deactivating here fires OnDisable, which restores timeScale to 1 after OnEnable had set it
    /// to 0 at startup.
    /// </summary>
    private void Start() 
    {
        // muestra el menu pausa solo si el player decide si quiere pausar el Juego.
        this.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        // While the menu is active, time-scaled updates, physics and WaitForSeconds coroutines are
        // frozen.
        Time.timeScale = 0;
    }

    private void OnDisable()
    {
        // This also runs when the object is destroyed by a scene load, so leaving through
        // CargarMainMenu restores normal time.
        Time.timeScale = 1;
    }
    public void CargarMainMenu()
    {
        SceneManager.LoadScene("MainMenuScene");

    }
}
