/*
 * Sits on a child of an enemy and destroys that parent object in two cases. The first is when this
 * component's OnDestroy runs. The second is when the child touches something other than a bullet
 * clone or its own parent, and in that case an explosion is also left one unit ahead.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Enemy1_die : MonoBehaviour
    {
        public Transform explosion;

        public Enemy1_die() { }

        public virtual void OnDestroy()
        {
            // Runs on real destruction and also when a BroadcastMessage("OnDestroy") reaches this
            // object, like the one Enemy_ship_ai.gotHit sends.
            UnityEngine.Object.Destroy(this.transform.parent.gameObject);
        }

        public virtual void OnCollisionEnter(Collision theCollision)
        {
            // Unity names instantiated copies with a "(Clone)" suffix, so this test skips both
            // bullet types and the parent's own body.
            if (theCollision.gameObject.name != "Enemy_bullet1(Clone)" && theCollision.gameObject.name != "Player_bullet(Clone)" && theCollision.gameObject != this.transform.parent.gameObject)
            {
                UnityEngine.Object.Destroy(this.transform.parent.gameObject);
                UnityEngine.Object.Instantiate(this.explosion, this.transform.position + this.transform.TransformDirection(Vector3.forward), this.transform.rotation);
            }
        }

        public virtual void Main() { }
    }
}
