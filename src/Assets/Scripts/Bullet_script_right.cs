/*
 * Fires projectiles from a point to the right of this object while Fire1 or Fire2 is held, at most
 * once every 0.2 seconds. Each Update lowers the cooldown. When it has run out, Update spawns a
 * projectile clone and pushes it forward. This gun plays no sound.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Bullet_script_right : MonoBehaviour
    {
        public Transform projectile;

        public float bulletSpeed;

        public float timeBetweenShots;

        public Bullet_script_right()
        {
            // The push is 500, stronger than the 200 the left-side guns use.
            this.bulletSpeed = 500;
            this.timeBetweenShots = 0.2f;
        }

        public virtual void Update()
        {
            this.timeBetweenShots -= Time.deltaTime;
            if (Input.GetButton("Fire1") || Input.GetButton("Fire2")) if (!(this.timeBetweenShots > 0))
                {
                    this.timeBetweenShots = 0.2f;
                    Transform bullet_clone = null;
                    // The offset is 4 units forward plus one unit to local right, the mirror of
                    // the left gun's spawn point.
                    bullet_clone = ((Transform) (UnityEngine.Object.Instantiate(this.projectile, this.transform.position + this.transform.forward * 4 + this.transform.TransformDirection(Vector3.right), this.transform.rotation)));
                    bullet_clone.rigidbody.AddForce(bullet_clone.transform.forward * this.bulletSpeed);
                }
        }

        public virtual void Main() { }
    }
}
