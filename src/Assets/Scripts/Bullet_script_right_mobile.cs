/*
 * Works like the right-side desktop gun, but the trigger comes from the active state of an
 * EasyMobileJoystick's image instead of fire buttons. Start resolves buttonScr from the button
 * object, and every later Update depends on that lookup having succeeded. No sound is played.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    [Serializable]
    public class Bullet_script_right_mobile : MonoBehaviour
    {
        public Transform projectile;

        public float bulletSpeed;

        public float timeBetweenShots;

        public EasyMobileJoystick buttonScr;
        public GameObject button;

        public Bullet_script_right_mobile()
        {
            this.bulletSpeed = 500;
            this.timeBetweenShots = 0.2f;
        }

        public virtual void Start()
        {
            // The button object must carry an EasyMobileJoystick, otherwise buttonScr is null when
            // Update reads it.
            this.buttonScr = (EasyMobileJoystick)this.button.GetComponent("EasyMobileJoystick");
        }

        public virtual void Update()
        {
            this.timeBetweenShots -= Time.deltaTime;
            // The joystick image must be active and the cooldown must have run out in the same
            // frame.
            if (this.buttonScr.imageJoystick.active && !(this.timeBetweenShots > 0))
            {
                this.timeBetweenShots = 0.2f;
                Transform bullet_clone = null;
                // The spawn point is 4 units ahead and one unit to local right, and the clone
                // takes this object's rotation.
                bullet_clone = ((Transform) (UnityEngine.Object.Instantiate(this.projectile, this.transform.position + this.transform.forward * 4 + this.transform.TransformDirection(Vector3.right), this.transform.rotation)));
                bullet_clone.rigidbody.AddForce(bullet_clone.transform.forward * this.bulletSpeed);
            }
        }
        public virtual void Main() { }
    }
}
