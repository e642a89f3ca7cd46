/*
 * Runs the game without a screen. It sets the screen size from two optional arguments and starts
 * the Boot scene with PlayerPrefs kept in PlayerPrefs.txt. It then reads console lines until input
 * ends and turns each one into engine frames, touches, button presses, typed text or a scene load.
 * Each command that should let the game react runs at least one frame, while show only prints the
 * active objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host's part: the screen size from the arguments, the boot scene, then one typed command a line.
if(args.Length > 1) {
	Screen.width = int.Parse(args[0]);
	Screen.height = int.Parse(args[1]);
}
Scenes.start("PlayerPrefs.txt");
string line;
while((line = Console.ReadLine()) != null) {
	// Only the first space separates the command, so "click M Sound Toggle" keeps the object name
	// whole; a bare command leaves rest empty.
	string[] words = line.Trim().Split(' ', 2);
	string rest = words.Length > 1 ? words[1] : string.Empty;
	switch(words[0]) {
	case "wait":
		Engine.wait(float.Parse(rest, CultureInfo.InvariantCulture));
		break;
	case "down":
	case "move":
	case "up":
		// Numbers are parsed with the invariant culture, so a decimal point is written as a dot,
		// as in "down 120.5 80".
		float[] at = rest.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
		TouchPhase phase = words[0] == "down" ? TouchPhase.Began : words[0] == "move" ? TouchPhase.Moved : TouchPhase.Ended;
		Engine.frame(new Touch { position = new Vector2(at[0], at[1]), phase = phase });
		break;
	case "click":
		string[] target = rest.Split(' ', 2);
		// Fewer than two words, or a name that finds nothing, prints the same message.
		if(target.Length < 2 || !Scenes.click(target[0], target[1])) Console.WriteLine("no active object named " + (target.Length < 2 ? string.Empty : target[1]));
		break;
	case "press":
		Engine.press(rest);
		Engine.frame();
		break;
	case "type":
		Engine.type(rest);
		Engine.frame();
		break;
	case "show":
		show();
		break;
	case "load":
		Engine.load(rest);
		break;
	default:
		Console.WriteLine("commands: wait S | down X Y | move X Y | up X Y | click METHOD OBJECT | press TEXT | type TEXT | show | load NAME");
		break;
	}
}

// What is on the screen: the level, the texts, the rocks, the menus, buttons and marks, the OnGUI lines.
static void show () {
	Console.WriteLine("level: " + Application.loadedLevelName);
	foreach(GameObject o in Engine.objects.Where(o => o.active)) {
		SpriteText text = o.GetComponent<SpriteText>();
		Rock rock = o.GetComponent<Rock>();
		UIStateToggleBtn toggle = o.GetComponent<UIStateToggleBtn>();
		float turned = o.transform.eulerAngles.z;
		if(text != null) {
			Console.WriteLine("text " + o.name + ": " + text.Text.Replace("\n", " / "));
		} else if(rock != null) {
			Vector3 at = Camera.main.WorldToScreenPoint(o.transform.position);
			Console.WriteLine("rock " + rock.getRockType() + " at " + (int)at.x + " " + (int)at.y);
		} else if(o.GetComponent<Renderer>() != null) {
			Console.WriteLine("shown " + o.name + (toggle == null ? string.Empty : ": " + toggle.StateName) + (turned == 0 ? string.Empty : ", turned " + (int)turned + " degrees"));
		}
	}
	foreach(string gui in Engine.gui) Console.WriteLine("gui " + gui);
}
