/*
 * Makes the minimap follow the player. In Start it fetches the player from GameManager, points the
 * child virtual camera at it and sets the marker sprite to the player's minimap icon. Every Update
 * then copies the player's position onto the marker object.
 */
using UnityEngine;
using Cinemachine;

[DisallowMultipleComponent]
public class MiniMap : MonoBehaviour
{
    [Tooltip("Aqui va el Hijo Minimap")]
    [SerializeField] private GameObject personajeMiniMap;

    private Transform transformPersonaje;

    private void Start()
    {
        transformPersonaje = GameManager.Instance.GetPersonaje().transform;

        // Virtual Camera Follows the Player
        GetComponentInChildren<CinemachineVirtualCamera>().Follow = transformPersonaje;

        // Establish Player Minimap Sprite
        SpriteRenderer personajeMiniMapSpriteRenderer = personajeMiniMap.GetComponent<SpriteRenderer>();

        // The sprite is set only when the marker has a SpriteRenderer; without one the marker
        // still moves.
        if (personajeMiniMapSpriteRenderer != null)
        {
            personajeMiniMapSpriteRenderer.sprite = GameManager.Instance.GetIconoMiniMapPersonaje();
        }
    }

    private void Update()
    {
        if (transformPersonaje != null && personajeMiniMap != null)
        {
            // Update the player position in the minimap
            personajeMiniMap.transform.position = transformPersonaje.position;
        }
    }

    // Validate
    private void OnValidate()
    {
        HelperUtilities.ValidateCheckNullValue(this, nameof(personajeMiniMap), personajeMiniMap);
    }
}
