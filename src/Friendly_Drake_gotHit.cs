/*
 * Forwards a hit to the Friendly_Drake_ai component on objectWithScript, looking that component up
 * again on every call.
 */
using UnityEngine;
using System;

[Serializable]
public class Friendly_Drake_gotHit : MonoBehaviour
{
	public GameObject objectWithScript; //objekt
	public Friendly_Drake_ai friendlyDrake; //je skript

	public virtual void gotHit ()
	{
		friendlyDrake = (Friendly_Drake_ai)objectWithScript.GetComponent ("Friendly_Drake_ai");
		friendlyDrake.gotHit ();
	}

	public virtual void Main ()
	{
	}
}
