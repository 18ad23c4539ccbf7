/*
 * Works like the left-side desktop gun, with the same cooldown, spawn point, force and sound. The
 * difference is the trigger: it fires while the joystick image of an EasyMobileJoystick on the
 * button object is active, instead of reading fire buttons. Start must fill buttonScr from button
 * before Update runs, because Update reads buttonScr every frame.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Bullet_script_left_mobile : MonoBehaviour
    {
        public Transform projectile;

        public float bulletSpeed;

        public float timeBetweenShots;

        public AudioClip shootSound;

        public EasyMobileJoystick buttonScr;
        public GameObject button;

        public Bullet_script_left_mobile()
        {
            this.bulletSpeed = 200;
            this.timeBetweenShots = 0.2f;
        }

        public virtual void Start()
        {
            // GetComponent looks the component up by its type name. The button object must be
            // assigned and must carry an EasyMobileJoystick, otherwise buttonScr is null when
            // Update reads it.
            this.buttonScr = (EasyMobileJoystick)this.button.GetComponent("EasyMobileJoystick");
        }

        public virtual void Update()
        {
            this.timeBetweenShots -= Time.deltaTime;
            // Shots repeat every 0.2 seconds for as long as the joystick's image object stays
            // active.
            if (this.buttonScr.imageJoystick.active && !(this.timeBetweenShots > 0))
            {
                this.timeBetweenShots = 0.2f;
                Transform bullet_clone = null;
                bullet_clone = ((Transform) (UnityEngine.Object.Instantiate(this.projectile, this.transform.position + this.transform.forward * 4 + this.transform.TransformDirection(Vector3.left), this.transform.rotation)));
                bullet_clone.rigidbody.AddForce(bullet_clone.transform.forward * this.bulletSpeed);
                this.audio.priority = 1;
                this.audio.volume = 0.3f;
                this.audio.PlayOneShot(this.shootSound);
            }
        }
        public virtual void Main() { }
    }
}
