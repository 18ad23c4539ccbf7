/*
 * Fires projectiles from a point to the left of this object while Fire1 or Fire2 is held, at most
 * once every 0.2 seconds. Every Update lowers the cooldown by the frame time. When the cooldown
 * has run out, it spawns a clone of projectile ahead and to the left, pushes the clone along its
 * forward axis and plays shootSound on the attached AudioSource.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Bullet_script_left : MonoBehaviour
    {
        public Transform projectile;

        public float bulletSpeed;

        public float timeBetweenShots;

        public AudioClip shootSound;

        public Bullet_script_left()
        {
            // Starts the cooldown at 0.2, so the first shot comes about 0.2 seconds after the
            // component is created.
            this.bulletSpeed = 200;
            this.timeBetweenShots = 0.2f;
        }

        public virtual void Update()
        {
            this.timeBetweenShots -= Time.deltaTime;
            // The cooldown keeps falling while no button is held, so the first press after a pause
            // fires at once.
            if (Input.GetButton("Fire1") || Input.GetButton("Fire2")) if (!(this.timeBetweenShots > 0))
                {
                    this.timeBetweenShots = 0.2f;
                    Transform bullet_clone = null;
                    // The spawn point is 4 units along forward plus one unit toward local left.
                    // For example, at the origin facing +Z it is (-1, 0, 4).
                    bullet_clone = ((Transform) (UnityEngine.Object.Instantiate(this.projectile, this.transform.position + this.transform.forward * 4 + this.transform.TransformDirection(Vector3.left), this.transform.rotation)));
                    // AddForce is called once per shot, so the launch speed depends on bulletSpeed
                    // and on the mass of the projectile's Rigidbody.
                    bullet_clone.rigidbody.AddForce(bullet_clone.transform.forward * this.bulletSpeed);
                    this.audio.priority = 1;
                    this.audio.volume = 0.3f;
                    this.audio.PlayOneShot(this.shootSound);
                }
        }

        public virtual void Main() { }
    }
}
