// Runs the example's scenes through the engine's frames, as the start does.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Game
{
	public static void Load (string level, int seed = 1)
	{
		Engine.Reset ();
		Random.seed = seed;
		Scenes.Register ();
		Engine.Load (level);
	}

	public static void Run (float seconds)
	{
		for (int i = 0; i < System.Math.Round (seconds / 0.02f); i++) Engine.Frame ();
	}

	// Clicks the button with that text in the next GUI pass.
	public static void Click (string text)
	{
		GUI.click = text;
		Engine.Frame ();
	}

	public static GameObject Find (string name)
	{
		return Engine.scene.Find (g => g.name == name);
	}

	public static int Count (string prefix)
	{
		return Engine.log.Count (l => l.StartsWith (prefix));
	}
}
