/*
 * Destroys the parent object whenever this component's OnDestroy runs, whether from real
 * destruction or from a broadcast message.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Enemy2_die : MonoBehaviour
    {
        public Enemy2_die() { }

        public virtual void OnDestroy()
        {
            UnityEngine.Object.Destroy(this.transform.parent.gameObject);
        }
        public virtual void Main() { }
    }
}
