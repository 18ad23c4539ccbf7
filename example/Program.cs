// The start: runs the main menu on the player's input, one command a line, and prints what the engine shows.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register ();
Engine.Load ("MainMenu");
string shown = "";
for (int frames = 1; !Engine.quit && frames >= 0; frames = Engine.quit ? -1 : Next (Console.ReadLine ())) {
	for (int i = 0; i < frames && !Engine.quit; i++) {
		Engine.Frame ();
		foreach (string entry in Engine.log) Console.WriteLine ("  " + entry);
		Engine.log.Clear ();
		string screen = string.Join (" | ", Engine.screen);
		if (screen != shown) Console.WriteLine ("  SCREEN: " + screen);
		shown = screen;
	}
}

// Takes one line of input and returns the frames to run for it: one, or a wait's; -1 at the end of the input.
static int Next (string line)
{
	if (line == null) return -1;
	Console.WriteLine ("> " + line);
	string[] words = line.Trim ().Split (' ', 2);
	string rest = words.Length > 1 ? words [1] : "";
	string[] values = rest.Split (' ');
	switch (words [0]) {
	case "click": GUI.click = rest; break;
	case "press": Input.held.Add (rest); break;
	case "release": Input.held.Remove (rest); break;
	case "touch":
		Input.mousePosition = new Vector3 (Number (values [0]), Number (values [1]), 0);
		Input.held.Add ("Mouse0");
		break;
	case "untouch": Input.held.Remove ("Mouse0"); break;
	case "pref": PlayerPrefs.SetInt (values [0], (int)Number (values [1])); break;
	case "wait": return (int)Math.Round (Number (rest) / 0.02f);
	default: Console.WriteLine ("? click TEXT, press NAME, release NAME, touch X Y, untouch, pref KEY VALUE, wait SECONDS"); return 0;
	}
	return 1;
}

static float Number (string text)
{
	return float.Parse (text, CultureInfo.InvariantCulture);
}
