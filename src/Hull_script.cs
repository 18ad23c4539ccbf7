/*
 * Each frame copies the player's Player_health hull value into this object's GUIText, shown as
 * "Hull: " and the number.
 */
using UnityEngine;
using System;

[Serializable]
public class Hull_script : MonoBehaviour
{
	public int hull = 0;
	public Transform player;
	
	public virtual void Update ()
	{
		Player_health health = (Player_health)player.GetComponent (typeof(Player_health));
		hull = health.hull;
		transform.guiText.text = "Hull: " + hull;
	}

	public virtual void Main ()
	{
	}
}
