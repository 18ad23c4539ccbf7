/*
 * An enemy bullet. It sends gotHit to the player ship or to Friendly-tagged objects it strikes. It
 * removes itself on any collision, or after bulletLife seconds, which is 5 by default.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Enemy_bullet_hit : MonoBehaviour
    {
        public float bulletLife;

        public Enemy_bullet_hit()
        {
            bulletLife = 5;
        }

        public virtual void OnCollisionEnter(Collision theCollision)
        {
            // BroadcastMessage reaches every component with a gotHit method on the struck object
            // and its children. Inactive targets are skipped.
            if (theCollision.gameObject.name == "Player_ship" || theCollision.gameObject.tag == "Friendly") if (theCollision.gameObject.active)
                    theCollision.gameObject.BroadcastMessage("gotHit");
            // The bullet is removed on every collision, whether or not the other object was a
            // valid target.
            UnityEngine.Object.Destroy(this.gameObject);
        }

        public virtual void Update()
        {
            bulletLife -= Time.deltaTime;
            if (!(bulletLife > 0))
                UnityEngine.Object.Destroy(this.gameObject);
        }

        public virtual void Main() { }
    }
}
