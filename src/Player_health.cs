using UnityEngine;
using System;

[Serializable]
public class Player_health : MonoBehaviour
{
	public int hull = 100;
	
	/// <summary>
	/// Broadcast by enemy bullets, missiles and missile explosions; an inactive ship gets no more hits.
	/// </summary>
	public virtual void gotHit ()
	{
		hull -= 10;
		if (!(hull > 0)) {
			gameObject.active = false;
		}
	}

	public virtual void Main ()
	{
	}
}
