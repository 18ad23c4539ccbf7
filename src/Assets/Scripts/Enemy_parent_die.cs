/*
 * Destroys this enemy object and spawns an explosion one unit ahead of it. This happens when it
 * collides with anything except a player bullet clone or an object named Enemy_smallShip.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Enemy_parent_die : MonoBehaviour
    {
        public Transform explosion;

        public Enemy_parent_die() { }

        public virtual void OnCollisionEnter(Collision theCollision)
        {
            // Enemy_smallShip is the child name that Enemy_ship_ai looks up, so touching such a
            // ship body does not trigger this.
            if (theCollision.gameObject.name != "Player_bullet(Clone)" && theCollision.gameObject.name != "Enemy_smallShip")
            {
                UnityEngine.Object.Destroy(this.transform.gameObject);
                UnityEngine.Object.Instantiate(this.explosion, this.transform.position + this.transform.TransformDirection(Vector3.forward), this.transform.rotation);
            }
        }
        public virtual void Main() { }
    }
}
