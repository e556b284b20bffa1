using UnityEngine;

/// <summary>
/// Replaces the hidden system cursor with this UI object at the mouse's screen position.
/// </summary>
public class ScreenCursor : MonoBehaviour
{
    private void Awake()
    {
        // Oculta el cursor del raton
        Cursor.visible = false;
    }

    private void Update()
    {
        transform.position = Input.mousePosition;
    }
}
