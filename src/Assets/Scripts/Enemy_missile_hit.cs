/*
 * An enemy missile that damages the player ship on contact and otherwise bursts on a timer. Start
 * picks a random fuse. Update burns the fuse down, then spawns the explosion prefab at the
 * missile's position and destroys the missile. A collision removes the missile at once without
 * spawning that explosion.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Enemy_missile_hit : MonoBehaviour
    {
        public Transform explosion;
        private float bulletLife;
        public Enemy_missile_hit() { }

        public virtual void Start()
        {
            // The float overload of Random.Range returns a value from 0.5 to 2, so each missile
            // gets its own fuse length.
            bulletLife = UnityEngine.Random.Range(0.5f, 2f);
        }

        public virtual void OnCollisionEnter(Collision theCollision)
        {
            if (theCollision.gameObject.name == "Player_ship") if (theCollision.gameObject.active)
                    theCollision.gameObject.BroadcastMessage("gotHit");
            // The missile is removed on any contact, not only with the player ship.
            UnityEngine.Object.Destroy(this.gameObject);
        }

        public virtual void Update()
        {
            var i = 0;
            bulletLife -= Time.deltaTime;
            if (!(bulletLife > 0))
            {
                // The explosion is a separate object, so it remains after the missile is destroyed
                // below.
                UnityEngine.Object.Instantiate(this.explosion, this.transform.position, this.transform.rotation);
                i = 0;
                while (i < 1000) {
                    i++; }
                UnityEngine.Object.Destroy(this.gameObject);                            
            }
        }
        public virtual void Main() { }
    }
}
