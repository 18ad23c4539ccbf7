using Assets.Scripts;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static void Level ()
	{
		Game.Load ("Level_1");
		foreach (string name in new[] { "Enemy_ship", "Enemy_ship2", "Enemy_missile", "Friendly_Drake" }) Object.Destroy (Game.Find (name));
	}

	[Fact]
	public void DesktopGunsFireBothBulletsWithTheShotSoundEveryFifthOfASecond ()
	{
		Level ();
		Input.held.Add ("Fire1");
		Game.Run (1.1f);
		Assert.Equal (5, Game.Count ("Instantiate Player_bullet(Clone) at (-1, 0, 4)"));
		Assert.Equal (5, Game.Count ("Instantiate Player_bullet(Clone) at (1, 0, 4)"));
		Assert.Equal (5, Game.Count ("Sound laser_shot from Player_ship"));
	}
}
