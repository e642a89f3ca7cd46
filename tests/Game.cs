using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's game for each test, PlayerPrefs in a temporary file, and plays it as the example does.
public abstract class Game : IDisposable {
	/// <summary>
	/// Each test gets its own empty prefs file, so a saved table never reaches another test;
	/// Dispose deletes it.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();

	protected Game () {
		// The console and the engine are shared by the whole process, so the assembly attribute
		// above keeps tests from running in parallel.
		Console.SetOut(output);
		start(1920, 1080);
	}

	public void Dispose () { File.Delete(prefs); }

	protected void start (int width, int height) {
		Screen.width = width;
		Screen.height = height;
		Scenes.start(prefs);
		Engine.frame();
		Engine.frame();
	}

	// What the game wrote since the last call.
	protected string said () {
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	/// <summary>
	/// GameObject.Find sees only active objects; an inactive or absent one throws here on the null.
	/// </summary>
	protected static T find<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static string text (string name) { return find<SpriteText>(name).Text; }

	/// <summary>
	/// Unlike find, this also returns inactive objects.
	/// </summary>
	protected static GameObject any (string name) { return Engine.objects.First(o => o.name == name); }

	protected static T get<T> (object target, string field) {
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	protected static RockThrower[] throwers () {
		return GameObject.FindGameObjectsWithTag("Rock Thrower").Select(t => t.transform.FindChild("Rock Thrower").GetComponent<RockThrower>()).ToArray();
	}

	protected static ScoreManager scoreManager { get { return find<ScoreManager>("Score Manager"); } }

	// From the main menu to a round of Rocks, its throwers held back unless wanted.
	protected static void toRocks (bool throwing = false) {
		Scenes.click("startGame", "Menus");
		// 4.2 s covers the 2.1 s fade out and the 2.1 s loading screen.
		Engine.wait(4.2f);
		if(!throwing) foreach(RockThrower t in throwers()) t.pause();
	}

	// A rock of rocks[index], thrown by a thrower, set at x, y.
	protected static GameObject rock (int index, float x, float y) {
		throwers()[0].throwRock(index);
		// The newest rock is the last one in the object list.
		GameObject thrown = Engine.objects.Last(o => o.GetComponent<Rock>() != null);
		thrown.transform.position = new Vector3(x, y, 0);
		return thrown;
	}

	// A touch over the world points x0, y0, x1, y1, ...: it begins, moves and ends, a frame each.
	protected static void swipe (params float[] points) {
		for(int i = 0; i < points.Length; i += 2) {
			// The first pair begins, the last pair ends and the pairs between move. A single pair
			// only begins, and an odd count of numbers reads past the end.
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == points.Length - 2 ? TouchPhase.Ended : TouchPhase.Moved;
			Engine.frame(new Touch { position = Camera.main.WorldToScreenPoint(new Vector3(points[i], points[i + 1], 0)), phase = phase });
		}
	}
}
