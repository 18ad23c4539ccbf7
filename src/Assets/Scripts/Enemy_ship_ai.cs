/*
 * Steers an enemy ship toward a target (leader), shoots at it and dodges nearby obstacles. Update
 * picks the nearest Friendly-tagged object or the Player as leader every 2 seconds, turns to face
 * it and thrusts while it is farther than tooClose. When the leader is in range and in front, it
 * shoots on 7 of every 10 cooldown expiries, then calls evade. Every force is applied both to this
 * object's Rigidbody and to the Rigidbody of the child Enemy_smallShip, so both need one. gotHit
 * removes 20 health per call and broadcasts OnDestroy when health reaches zero.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts
{
    [Serializable]
    public class Enemy_ship_ai : MonoBehaviour
    {
        /// <summary>
        /// Number of seconds an evasion period lasts; timeForEvade is reset to this value.
        /// </summary>
        public int MAX_EVADE;

        public float health = 100;

        public float speed = 50;

        public int rotationSpeed = 7;

        /// <summary>
        /// Thrust stops inside this distance, and evade uses it as the length of every ray.
        /// </summary>
        public int tooClose = 200;

        /// <summary>
        /// Shooting happens only when the leader is strictly closer than this.
        /// </summary>
        public int shootMaxRange = 500;

        public int evadeRange = 100;

        public bool isEvading;

        public bool isWandering;

        public bool isWanderingUp;

        public float bulletSpeed = 100;

        /// <summary>
        /// The shot cooldown only counts down while the leader is in range and in front.
        /// </summary>
        public float timeBetweenShots = 0.2f;

        /// <summary>
        /// The time left in the current evasion period. It only counts down while isEvading is
        /// true.
        /// </summary>
        public float timeForEvade;

        public int direction = 1;

        public Transform leader;

        public float angle;

        public Vector3 directionToTarget;

        public bool lookingAtPlayer;

        /// <summary>
        /// The countdown to the next target search. It is reset to 2 seconds after each search.
        /// </summary>
        public float timeBetweenFindLeader = 2;

        public Transform projectile;

        public Transform explosion;

        public Transform bulletExplosion;

        public float wanderTime;

        /// <summary>
        /// The child ship body. It receives the same forces as this object and is the origin for
        /// bullets and hit effects.
        /// </summary>
        public GameObject ship;

        public AudioClip shootSound;

        public int FORCE_FACTOR = 20000;

        public Enemy_ship_ai()
        {
            MAX_EVADE = 1;
            // Setting this here means timeForEvade starts at one full evasion period.
            timeForEvade = MAX_EVADE;
        }

        public virtual void Start()
        {
            // If no leader was assigned, the ship starts by targeting the Player-tagged object,
            // when one exists.
            if (leader == null && GameObject.FindWithTag("Player")) leader = GameObject.FindWithTag("Player").transform;
            // Find searches only direct children. If no child has this name, reading gameObject
            // here fails and ship stays unset.
            ship = this.transform.Find("Enemy_smallShip").gameObject;
        }

        public virtual void Update()
        {
            GameObject closestFriendly;
            timeBetweenFindLeader -= Time.deltaTime;
            // Every 2 seconds the nearest candidate replaces the leader. When no candidate is
            // found, the old leader is kept.
            if (!(timeBetweenFindLeader > 0))
            {
                closestFriendly = FindClosestFriendly();
                if (closestFriendly != null) leader = FindClosestFriendly().transform;
                timeBetweenFindLeader = 2;
            }

            // Unity's bool conversion treats a destroyed leader as false as well. With no
            // candidate at all, the rest of the frame is skipped, including evasion.
            if (!leader)
            {
                closestFriendly = FindClosestFriendly();
                if (closestFriendly != null) leader = FindClosestFriendly().transform;
                else return;
            }

            // After LookAt, this object's forward points at the leader for the steps that follow.
            this.transform.LookAt(leader);
            // Thrust is applied only beyond tooClose and only while the leader is active. For
            // example, at distance 250 with the defaults it pushes with 50 × 1000 = 50000 each
            // frame.
            if (!(tooClose >= Vector3.Distance(leader.position, this.transform.position)) && leader.active)
            {
                this.transform.rigidbody.AddForce(this.transform.forward * speed * 1000);
                ship.transform.rigidbody.AddForce(this.transform.forward * speed * 1000);
            }

            // directionToTarget points from the leader to this ship, so an angle above 160 degrees
            // means forward is within 20 degrees of the line toward the leader. Vector3.Angle
            // never exceeds 180, so the 200 test always passes. Right after LookAt, the angle is
            // normally 180.
            directionToTarget = this.transform.position - leader.position;
            angle = Vector3.Angle(this.transform.forward, directionToTarget);
            if (!(Mathf.Abs(angle) <= 160) && !(Mathf.Abs(angle) >= 200)) lookingAtPlayer = true;
            else lookingAtPlayer = false;
            // Random.Range(0, 10) returns 0 to 9, so values 3 to 9 fire. That is 7 of every 10
            // cooldown expiries.
            if (!(shootMaxRange <= Vector3.Distance(leader.position, this.transform.position)) && lookingAtPlayer)
            {
                timeBetweenShots -= Time.deltaTime;
                if (!(timeBetweenShots > 0))
                {
                    timeBetweenShots = 0.2f;
                    if (Random.Range(0, 10) > 2)
                    {
                        // The bullet spawns 5 world units below the child ship. Its velocity is
                        // set directly, so its speed equals bulletSpeed whatever its mass.
                        Vector3 spawnOffset = new Vector3(0, -5, 0);
                        Transform bullet_clone = null;
                        bullet_clone = ((Transform) (UnityEngine.Object.Instantiate(projectile, ship.transform.position + spawnOffset, this.transform.rotation)));
                        bullet_clone.rigidbody.velocity = this.transform.forward * bulletSpeed;
                        this.audio.PlayOneShot(shootSound);
                    }
                }
            }

            // Runs in every frame that has a leader, after the chase and shooting steps.
            evade();
        }

        public virtual void evade()
        {
            // Shoot rays around the enemy and avoid if hit
            if (isEvading) {
                // Evasion lasts MAX_EVADE seconds.
                timeForEvade = timeForEvade - Time.deltaTime;
                // When the timer runs out it is reset, and the ray checks resume in this same
                // call.
                if (timeForEvade <= 0) {
                    timeForEvade = MAX_EVADE;
                    isEvading = false;
                }
                // While the evasion period lasts, no rays are cast and no more forces are added.
                if (isEvading) return;
            }

            // Five checks follow: forward, right, left, up and down, each limited to tooClose.
            // Several can trigger in one call, and their forces add up. Each check chooses its
            // push by probing another direction. For example, if both ahead and right are blocked,
            // the ship pushes left; if only ahead is blocked, it pushes right.
            RaycastHit hit;
            var ray = new Ray(this.transform.position, this.transform.forward);
            if (Physics.Raycast(ray, out hit, tooClose)) {
                ray = new Ray(this.transform.position, this.transform.right);
                if (Physics.Raycast(ray, out hit, tooClose)) {
                    this.transform.rigidbody.AddForce(this.transform.right * (-1) * speed * 1000); 
                    ship.transform.rigidbody.AddForce(this.transform.right * (-1) * speed * 1000); 
                } else {
                    this.transform.rigidbody.AddForce(this.transform.right * speed * 1000); 
                    ship.transform.rigidbody.AddForce(this.transform.right * speed * 1000); 
                }
                // Any hit starts an evasion period of MAX_EVADE seconds, during which later calls
                // skip the rays.
                isEvading = true;
            }
            // When the right is blocked, the ship pushes left, or up if the left is blocked too.
            ray = new Ray(this.transform.position, this.transform.right);
            if (Physics.Raycast(ray, out hit, tooClose)) {
                ray = new Ray(this.transform.position, this.transform.right * (-1));
                if (Physics.Raycast(ray, out hit, tooClose)) {
                    this.transform.rigidbody.AddForce(this.transform.up * speed * 1000);
                    ship.transform.rigidbody.AddForce(this.transform.up * speed * 1000); 
                } else {
                    this.transform.rigidbody.AddForce(this.transform.right * (-1) * speed * 1000); 
                    ship.transform.rigidbody.AddForce(this.transform.right * (-1) * speed * 1000); 
                }
                isEvading = true;
            }
            // When the left is blocked, the ship pushes right, or up if the right is blocked too.
            ray = new Ray(this.transform.position, this.transform.right * (-1));
            if (Physics.Raycast(ray, out hit, tooClose)) {
                ray = new Ray(this.transform.position, this.transform.right);
                if (Physics.Raycast(ray, out hit, tooClose)) {
                    this.transform.rigidbody.AddForce(this.transform.up * speed * 1000);
                    ship.transform.rigidbody.AddForce(this.transform.up * speed * 1000); 
                } else {
                    this.transform.rigidbody.AddForce(this.transform.right * speed * 1000);
                    ship.transform.rigidbody.AddForce(this.transform.right * speed * 1000); 
                }
                isEvading = true;
            }
            // When above is blocked, the ship pushes down, or left if below is blocked too.
            ray = new Ray(this.transform.position, this.transform.up);
            if (Physics.Raycast(ray, out hit, tooClose)) {
                ray = new Ray(this.transform.position, this.transform.up * (-1));
                if (Physics.Raycast(ray, out hit, tooClose)) {
                    this.transform.rigidbody.AddForce(this.transform.right * (-1) * speed * 1000);
                    ship.transform.rigidbody.AddForce(this.transform.right * (-1) * speed * 1000); 
                } else {
                    this.transform.rigidbody.AddForce(this.transform.up * (-1) * speed * 1000);
                    ship.transform.rigidbody.AddForce(this.transform.up * (-1) * speed * 1000); 
                }
                isEvading = true;
            }
            // When below is blocked, the ship pushes up, or left if above is blocked too.
            ray = new Ray(this.transform.position, this.transform.up * (-1));
            if (Physics.Raycast(ray, out hit, tooClose)) {
                ray = new Ray(this.transform.position, this.transform.up);
                if (Physics.Raycast(ray, out hit, tooClose)) {
                    this.transform.rigidbody.AddForce(this.transform.right * (-1) * speed * 1000);
                    ship.transform.rigidbody.AddForce(this.transform.right * (-1) * speed * 1000); 
                } else {
                    this.transform.rigidbody.AddForce(this.transform.up * speed * 1000);
                    ship.transform.rigidbody.AddForce(this.transform.up * speed * 1000); 
                }
                isEvading = true;
            }
        }

        /// <summary>
        /// Reached by BroadcastMessage("gotHit"). Each call removes 20 health, so the default 100
        /// health reaches zero on the fifth hit.
        /// </summary>
        public virtual void gotHit()
        {
            health -= 20;
            if (!(health > 0))
            {
                UnityEngine.Object.Instantiate(explosion, this.transform.position + this.transform.TransformDirection(Vector3.forward), this.transform.rotation);
                // BroadcastMessage calls OnDestroy on every component of this object and its
                // children that has that method, such as the die scripts that destroy their
                // parent.
                this.BroadcastMessage("OnDestroy");
            }
            // The hit effect appears one unit in front of the child ship on every hit, including
            // the fatal one.
            UnityEngine.Object.Instantiate(bulletExplosion, ship.transform.position + ship.transform.TransformDirection(Vector3.forward), this.transform.rotation);
        }

        /// <summary>
        /// Returns the nearest Friendly-tagged object, or the Player if it is strictly nearer, or
        /// null when neither exists. Squared distances keep the same order without square roots. On
        /// a tie, the earliest Friendly found wins over the Player.
        /// </summary>
        public virtual GameObject FindClosestFriendly()
        {
            GameObject[] friendlies = null;
            GameObject player = null;
            friendlies = GameObject.FindGameObjectsWithTag("Friendly");
            player = GameObject.FindWithTag("Player");
            GameObject closest = null;
            float distance = float.PositiveInfinity;
            float distancePlayer = float.PositiveInfinity;
            Vector3 position = this.transform.position;
            Vector3 diff;
            float curDistance;
            Vector3 diffPlayer;
            float curDistancePlayer;
            foreach (GameObject f in friendlies)
            {
                diff = f.transform.position - position;
                curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    closest = f;
                    distance = curDistance;
                }
            }
            // With no player, diffPlayer stays at zero, but the null check below keeps that zero
            // distance from being chosen.
            diffPlayer = new Vector3(0, 0, 0);
            if (player != null)
                diffPlayer = player.transform.position - position;
            curDistancePlayer = diffPlayer.sqrMagnitude;
            if (player != null && curDistancePlayer < distance)
                closest = player;
            return closest;
        }

        public virtual void Main() { }
    }
}
