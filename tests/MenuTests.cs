/*
 * Tests the main menu through a scripted engine harness: each test loads the MainMenu scene,
 * drives clicks, frames, run steps or held keys, then checks the rendered screen texts, the engine
 * log, Time.timeScale and PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Sets LANG only while the menu loads and renders one frame, then puts back the earlier value
	/// so later tests are not affected; a null argument removes LANG for that span.
	/// </summary>
	static void Menu (string lang = null)
	{
		string was = Environment.GetEnvironmentVariable ("LANG");
		Environment.SetEnvironmentVariable ("LANG", lang);
		Game.Load ("MainMenu");
		Engine.Frame ();
		Environment.SetEnvironmentVariable ("LANG", was);
	}

	[Fact]
	public void MenuTextsFollowTheSystemLanguageElseEnglish ()
	{
		Menu ("de_DE.UTF-8");
		Assert.Equal (new[] { "[Neues Spiel]", "[Steuerung]", "[Spiel Beenden]" }, Engine.screen);
		// A locale with no translation, such as Japanese, falls back to the English texts.
		Menu ("ja_JP.UTF-8");
		Assert.Equal (new[] { "[Start New Game]", "[Controls]", "[Quit Game]" }, Engine.screen);
	}

	[Fact]
	public void NewGameShowsTheStoryThenFadesAndLoadsTheFirstLevel ()
	{
		Menu ();
		Game.Click ("Start New Game");
		// After 49 steps the story is still shown at timeScale 0.2; two more steps start the fade
		// and restore timeScale 1, and one more loads Level_1.
		Game.Run (49);
		Assert.Equal (new[] { "ENTER INTRO HERE" }, Engine.screen);
		Assert.Equal (0.2f, Time.timeScale);
		Game.Run (2);
		Assert.Equal (new[] { "fade 0.5", "ENTER INTRO HERE" }, Engine.screen);
		Assert.Equal (1f, Time.timeScale);
		Game.Run (1);
		Assert.Contains ("LoadLevel Level_1", Engine.log);
		Assert.NotNull (Game.Find ("Player_ship"));
	}

	[Fact]
	public void ControlsShowTheAxisAndTheInvertButtonFlipsAndSavesIt ()
	{
		Menu ();
		Game.Click ("Controls");
		Assert.Contains ("Y AXIS NOT INVERTED", Engine.screen);
		Game.Click ("Invert Y-Axis (UP/DOWN)");
		Engine.Frame ();
		Assert.Contains ("Y AXIS INVERTED", Engine.screen);
		Assert.Equal (1, PlayerPrefs.GetInt ("Invert"));
		Game.Click ("Invert Y-Axis (UP/DOWN)");
		// This is checked before any frame, so the preference is written on the click itself.
		Assert.Equal (0, PlayerPrefs.GetInt ("Invert"));
		Engine.Frame ();
		Game.Click ("OK");
		Engine.Frame ();
		Assert.Equal (new[] { "[Start New Game]", "[Controls]", "[Quit Game]" }, Engine.screen);
	}

	[Fact]
	public void AStoredInvertOfOneShowsTheAxisInvertedAtStart ()
	{
		Game.Load ("MainMenu");
		// The value is stored after a first load, and the scene is then loaded again so it is read
		// at start.
		PlayerPrefs.SetInt ("Invert", 1);
		Engine.Load ("MainMenu");
		Game.Click ("Controls");
		Assert.Contains ("Y AXIS INVERTED", Engine.screen);
	}

	[Theory]
	[InlineData (3, "LoadLevel Level_3")]
	[InlineData (7, null)]
	public void ContinueLoadsTheSavedLevelAndNothingOutsideOneToFive (int saved, string loads)
	{
		Menu ();
		PlayerPrefs.SetInt ("Level_Save", saved);
		Game.Click ("Continue");
		Assert.Contains ("[Continue]", Engine.screen);
		Assert.Equal (loads, Engine.log.Find (l => l.StartsWith ("LoadLevel")));
		// A saved level of 7 loads nothing and leaves timeScale at 0.2, yet the Continue button
		// stays on screen.
		Assert.Equal (loads == null ? 0.2f : 1f, Time.timeScale);
	}

	[Fact]
	public void ContinueIsHiddenWithoutASavedLevel ()
	{
		Menu ();
		PlayerPrefs.SetInt ("Level_Save", 0);
		Engine.Frame ();
		Assert.DoesNotContain ("[Continue]", Engine.screen);
	}

	[Fact]
	public void QuitButtonAndEscapeQuit ()
	{
		Menu ();
		Game.Click ("Quit Game");
		Assert.True (Engine.quit);
		Menu ();
		Input.held.Add ("Escape");
		Engine.Frame ();
		Assert.True (Engine.quit);
	}

	[Fact]
	public void BackgroundExplosionsSpawnNowAndThenInTheirBox ()
	{
		Menu ();
		Game.Run (10);
		var spawned = Engine.scene.FindAll (g => g.name.StartsWith ("Background_explosion"));
		Assert.InRange (spawned.Count, 5, 30);
		Assert.Contains (spawned, g => g.name == "Background_explosion_big(Clone)");
		foreach (GameObject g in spawned) {
			Vector3 p = g.transform.position;
			// Every explosion must lie with x and y in -15..14 and z in 20..49.
			Assert.True (p.x >= -15 && p.x <= 14 && p.y >= -15 && p.y <= 14 && p.z >= 20 && p.z <= 49, p.ToString ());
		}
	}
}
