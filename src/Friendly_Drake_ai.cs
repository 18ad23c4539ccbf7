using UnityEngine;
using System;

[Serializable]
public class Friendly_Drake_ai : MonoBehaviour
{
	public float health = 100;
	public Transform explosion;
	
	/// <summary>
	/// Forwarded by Friendly_Drake_gotHit; five hits leave an explosion and send OnDestroy, so that
	/// Friendly_die on the child takes the whole ship down.
	/// </summary>
	public virtual void gotHit ()
	{
		health -= 20;
		if (!(health > 0)) {
			UnityEngine.Object.Instantiate (explosion, transform.position + transform.TransformDirection (Vector3.forward), transform.rotation);
			BroadcastMessage ("OnDestroy");
		}
	}

	public virtual void Main ()
	{
	}
}
