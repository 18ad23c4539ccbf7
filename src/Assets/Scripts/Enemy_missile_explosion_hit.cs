/*
 * Collision handler for an enemy missile's explosion. When it touches an active object named
 * Player_ship, it broadcasts gotHit to that object and its children. It does not remove itself.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Enemy_missile_explosion_hit : MonoBehaviour
    {
        public float bulletLife;

        public Transform explosion;

        public Enemy_missile_explosion_hit()
        {
            bulletLife = 1;
        }

        public virtual void OnCollisionEnter(Collision theCollision)
        {
            if (theCollision.gameObject.name == "Player_ship") if (theCollision.gameObject.active)
                    theCollision.gameObject.BroadcastMessage("gotHit");
        }
        public virtual void Main() { }
    }
}
