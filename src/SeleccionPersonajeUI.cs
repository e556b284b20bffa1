/*
 * Holds the renderer and animator references of one character preview, which the selection screen
 * fills with the sprites and animation controller from a character's details.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class SeleccionPersonajeUI : MonoBehaviour
{
    [Tooltip("Rellenar con el spriteRenderes de PosicionAncladoArma / Posicion Rotacion Arma / MANO")]
    public SpriteRenderer spriteRendererManoPersonaje;

    [Tooltip("Rellenar con el spriteRenderes Mano Sin AArma")]
    public SpriteRenderer spriteRendererManoPersonajeSinArma;

    [Tooltip("Rellenar con el spriteRenderes de PosicionAncladoArma / Posicion Rotacion Arma y MANO")]
    public SpriteRenderer spriteRendererArmaPersonaje;

    [Tooltip("Rellenar con el animator Component")]
    public Animator animator;
}
