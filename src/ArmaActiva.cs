/*
 * Holds the currently equipped Arma and applies it to the weapon's child objects. An
 * EnSetArmaActiva event reaches SetArma, which swaps the sprite, rebuilds the polygon collider
 * from it and moves the firing point. Other components then read the current weapon, its
 * ammunition and the firing and effect positions through the getters.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SetArmaActivaEvent))]
[DisallowMultipleComponent]
public class ArmaActiva : MonoBehaviour
{
    [Tooltip("rellenar con el SpritRenderer en el hijo Arma")]
    [SerializeField] SpriteRenderer armaSpriteRenderer;
    [Tooltip("Rellenar con el PollygonCollider del hijp de arma")]
    [SerializeField] PolygonCollider2D armaPolygonCollider2D;
    [Tooltip("Rellenar con el transform en el GO Posicion disparo arma")]
    [SerializeField] Transform posicionDisparoArmaTransform;
    [Tooltip("Rellenar con el transform en 'posiciondosparoarma")]
    [SerializeField] Transform posicionEfectoArmaTransform;

    private SetArmaActivaEvent setArmaActivaEvent;
    Arma armaActual;

    private void Awake()
    {
        setArmaActivaEvent = GetComponent<SetArmaActivaEvent>();
    }

    private void OnEnable()
    {
        setArmaActivaEvent.EnSetArmaActiva += SetArmaActivaEvent_EnSetArmaActiva;
    }

    private void OnDisable()
    {
        setArmaActivaEvent.EnSetArmaActiva -= SetArmaActivaEvent_EnSetArmaActiva;
    }

    private void SetArmaActivaEvent_EnSetArmaActiva(SetArmaActivaEvent setArmaActivaEvent, SetArmaActivaEventArgs setArmaActivaEventArgs)
    {
        SetArma(setArmaActivaEventArgs.arma);
    }

    /// <summary>
    /// The collider is rebuilt because its points must match the new sprite. Only the sprite's
    /// first physics shape is copied, so the sprite needs a generated physics shape. The step is
    /// skipped when the collider or the sprite is missing.
    /// </summary>
    private void SetArma(Arma arma)
    {
        armaActual = arma;

        armaSpriteRenderer.sprite = armaActual.detallesArma.spriteArma;

        if (armaPolygonCollider2D != null && armaSpriteRenderer.sprite != null)
        {
            List<Vector2> listaColliderPuntos = new List<Vector2>();
            armaSpriteRenderer.sprite.GetPhysicsShape(0, listaColliderPuntos);
            armaPolygonCollider2D.points = listaColliderPuntos.ToArray();
        }

        // posicionDisparoArma is a local offset, so the firing point moves with the weapon pivot.
        posicionDisparoArmaTransform.localPosition = armaActual.detallesArma.posicionDisparoArma;
    }

    public DetallesMunicionSO GetMunicionActual()
    {
        return armaActual.detallesArma.municionActualArma;
    }

    public Arma GetArmaActual()
    {
        return armaActual;
    }

    public Vector3 GetPosicionDisparo()
    {
        return posicionDisparoArmaTransform.position;
    }

    public Vector3 GetPosicionEfectoArma()
    {
        return posicionEfectoArmaTransform.position;
    }

    public void EliminarArmaActual()
    {
        armaActual = null;
    }
}
