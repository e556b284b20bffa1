/*
 * Keeps a Cinemachine target group framing two points: the player character, taken from the
 * GameManager singleton, and a cursor transform that is moved to the mouse's world position every
 * frame. The target list is built once in Start, which runs after every Awake, so the player that
 * GameManager creates in its Awake already exists.
 */
using UnityEngine;
using Cinemachine;

[RequireComponent(typeof(CinemachineTargetGroup))]
public class CinemachineTarget : MonoBehaviour
{
    private CinemachineTargetGroup cinemachineTargetGroup;

    [SerializeField] private Transform cursorTarget;

    private void Awake()
    {
        cinemachineTargetGroup = GetComponent<CinemachineTargetGroup>();
    }

    private void Start()
    {
        SetCinemachineTargetGroup();
    }

    private void SetCinemachineTargetGroup()
    {
        // Both entries carry weight 1 and differ only in radius: 2.5 for the player and 1 for the
        // cursor.
        CinemachineTargetGroup.Target cinemachineGroupTargetPersonaje = new CinemachineTargetGroup.Target
        {
            // Peso del target
            weight = 1f,
            // Radio
            radius = 2.5f,
            // Transform del Personaje
            target = GameManager.Instance.GetPersonaje().transform
        };

        CinemachineTargetGroup.Target cinemachineGroupTargetCursor = new CinemachineTargetGroup.Target
        {
            // Peso del target
            weight = 1f,
            // Radio
            radius = 1f,
            // Transform del cursor
            target = cursorTarget
        };

        CinemachineTargetGroup.Target[] cinemachineTargetArray = new CinemachineTargetGroup.Target[] { cinemachineGroupTargetPersonaje, cinemachineGroupTargetCursor };

        // Assigning the whole array replaces any targets set in the inspector.
        cinemachineTargetGroup.m_Targets = cinemachineTargetArray;
    }

    private void Update()
    {
        cursorTarget.position = HelperUtilities.GetPosicionMouseWorld();
    }
}
