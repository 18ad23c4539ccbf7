using UnityEngine;
using System;

[Serializable]
public class FadeInOut : MonoBehaviour
{
	public Texture2D fadeTexture;
	// Matches MainMenu's timeForFading, so the screen is black when the next scene loads.
	public float fadeTime = (float)2;
	private float alpha = (float)0;
	
	/// <summary>
	/// Called by MainMenu every frame once the story has run out; darkens the screen a step each time.
	/// </summary>
	public virtual void fadeOut ()
	{
		alpha = Mathf.Clamp01 (alpha + Time.deltaTime / fadeTime);
	}
	
	public virtual void OnGUI ()
	{
		if (alpha > (float)0) {
			GUI.color = new Color ((float)0, (float)0, (float)0, alpha);
			GUI.DrawTexture (new Rect ((float)0, (float)0, (float)Screen.width, (float)Screen.height), fadeTexture);
		}
	}

	public virtual void Main ()
	{
	}
}
