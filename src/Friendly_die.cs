/*
 * When this object is destroyed, its parent object and everything under it are destroyed too.
 */
using UnityEngine;
using System;

[Serializable]
public class Friendly_die : MonoBehaviour
{
	public virtual void OnDestroy ()
	{
		UnityEngine.Object.Destroy (transform.parent.gameObject);
	}

	public virtual void Main ()
	{
	}
}
