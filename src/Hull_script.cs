using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Hull_script : MonoBehaviour
{
	public int hull = (int)0;
	public Transform player;
	
	/// <summary>
	/// Copies Player_health.hull every frame, so the readout never lags the real value by more than
	/// one frame.
	/// </summary>
	public virtual void Update ()
	{
		// player must carry Player_health; the component is fetched again each frame rather than
		// cached.
		Player_health health = (Player_health)((Component)player).GetComponent (typeof(Player_health));
		hull = health.hull;
		((Component)((Component)this).transform).guiText.text = RuntimeServices.op_Addition ("Hull: ", hull.ToString ());
	}

	public virtual void Main ()
	{
	}
}
