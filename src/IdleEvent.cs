/*
 * Component event announcing the object went idle, passing itself as sender.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class IdleEvent : MonoBehaviour
{
    public event Action<IdleEvent> EnIdle;

    public void LlamadaIdleEvent()
    {
        if (EnIdle != null)
        {
            EnIdle(this);
        }
    }
}
