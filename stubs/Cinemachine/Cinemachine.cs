// Stand-in of the Cinemachine package of the Unity engine, written for this project: after each
// frame a target group moves to the weighted centre of its targets and a virtual camera moves to
// the object it follows.
using System;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineTargetGroup : Behaviour
    {
        [Serializable]
        public struct Target
        {
            public Transform target;
            public float weight;
            public float radius;
        }

        public Target[] m_Targets = new Target[0];

        internal override void ActualizacionTardia()
        {
            Vector3 suma = Vector3.zero;
            float pesos = 0f;
            foreach (Target t in m_Targets)
            {
                if (t.target != null && t.weight > 0f)
                {
                    suma += t.target.position * t.weight;
                    pesos += t.weight;
                }
            }
            if (pesos > 0f)
            {
                transform.position = suma / pesos;
            }
        }
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public Transform Follow;

        internal override void ActualizacionTardia()
        {
            if (Follow != null)
            {
                transform.position = new Vector3(Follow.position.x, Follow.position.y, transform.position.z);
            }
        }
    }
}
