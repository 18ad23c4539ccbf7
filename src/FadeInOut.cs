using UnityEngine;
using System;

[Serializable]
public class FadeInOut : MonoBehaviour
{
	public Texture2D fadeTexture;
	// Matches MainMenu's timeForFading, so the screen is black when the next scene loads.
	public float fadeTime = 2;
	private float alpha = 0;
	
	/// <summary>
	/// Called by MainMenu every frame once the story has run out; darkens the screen a step each time.
	/// </summary>
	public virtual void fadeOut ()
	{
		alpha = Mathf.Clamp01 (alpha + Time.deltaTime / fadeTime);
	}
	
	public virtual void OnGUI ()
	{
		if (alpha > 0) {
			GUI.color = new Color (0, 0, 0, alpha);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeTexture);
		}
	}

	public virtual void Main ()
	{
	}
}
