using UnityEngine;

/// <summary>
/// Deals its contact damage to whatever it touches that can take contact damage, on every physics
/// step of the contact; the target's immunity limits how often it lands.
/// </summary>
[DisallowMultipleComponent]
public class HacerDanoPorContacto : MonoBehaviour
{
    [Tooltip("El daño que se hace por contacto")]
    [SerializeField] private int danoContacto;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        HacerDanoContacto(collision.collider);
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        HacerDanoContacto(collision.collider);
    }

    private void HacerDanoContacto(Collider2D collision)
    {
        RecibirDanoPorContacto recibirDanoPorContacto = collision.GetComponent<RecibirDanoPorContacto>();

        if (recibirDanoPorContacto != null)
        {
            recibirDanoPorContacto.RecibirDanoContacto(danoContacto);
        }
    }
}
