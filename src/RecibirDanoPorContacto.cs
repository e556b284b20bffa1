using UnityEngine;

/// <summary>
/// Hands the contact damage it receives to the object's Vida.
/// </summary>
[RequireComponent(typeof(Vida))]
[DisallowMultipleComponent]
public class RecibirDanoPorContacto : MonoBehaviour
{
    private Vida vida;

    private void Awake()
    {
        vida = GetComponent<Vida>();
    }

    public void RecibirDanoContacto(int danoContacto)
    {
        vida.RecibirDano(danoContacto);
    }
}
