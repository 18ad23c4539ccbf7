using UnityEngine;
using System;

[Serializable]
public class Player_health : MonoBehaviour
{
	public int hull = (int)100;
	
	/// <summary>
	/// Broadcast by enemy bullets, missiles and missile explosions; an inactive ship gets no more hits.
	/// </summary>
	public virtual void gotHit ()
	{
		hull -= (int)10;
		if (!(hull > (int)0)) {
			((Component)this).gameObject.active = (bool)false;
		}
	}

	public virtual void Main ()
	{
	}
}
