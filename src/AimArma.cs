/*
 * Points the weapon pivot along the aim. EnArmaAim from the sibling AimArmaEvent reaches Aim,
 * which sets the pivot's world z rotation and mirrors its y scale for left-facing directions.
 * Awake caches the event component so that OnEnable can subscribe to it.
 */
using UnityEngine;
[RequireComponent(typeof(AimArmaEvent))]
[DisallowMultipleComponent]
public class AimArma : MonoBehaviour
{
    [Tooltip("Aqui va el transform del componente 'PuntoRotacionArma' del prefab del personaje")]
    [SerializeField] private Transform transformPuntoRotacionArma;

    private AimArmaEvent aimArmaEvent;

    private void Awake()
    {
        aimArmaEvent = GetComponent<AimArmaEvent>();
    }

    private void OnEnable()
    {
        aimArmaEvent.EnArmaAim += AimArmaEvent_EnArmaAim;
    }

    private void OnDisable()
    {
        aimArmaEvent.EnArmaAim -= AimArmaEvent_EnArmaAim;
    }

    private void AimArmaEvent_EnArmaAim(AimArmaEvent aimArmaEvent, AimArmaEventArgs aimArmaEventArgs)
    {
        Aim(aimArmaEventArgs.direccionAim, aimArmaEventArgs.anguloAim);
    }

    /// <summary>
    /// For example, 150 degrees with Left rotates the pivot and sets the y scale to -1, so the
    /// rotated sprite is not drawn upside down. Directions not listed in the switch keep the
    /// previous scale.
    /// </summary>
    private void Aim(DireccionAim direccionAim, float anguloAim)
    {
        transformPuntoRotacionArma.eulerAngles = new Vector3(0f, 0f, anguloAim);

        switch (direccionAim)
        {
            case DireccionAim.Up:
            case DireccionAim.UpRight:
            case DireccionAim.Right:
            case DireccionAim.Down:
                transformPuntoRotacionArma.localScale = new Vector3(1f, 1f, 0f);
                break;

            case DireccionAim.UpLeft:
            case DireccionAim.Left:
                transformPuntoRotacionArma.localScale = new Vector3(1f, -1f, 0f);
                break;
        }
    }
}
