/*
 * Builds every scene in code and lets the host press buttons. start resets the engine, registers
 * the four builder methods in Engine.scenes in a fixed order, whose positions are the level
 * indices, and loads Boot; later scenes are reached by Engine.load with a name. The builders share
 * small helpers that create named objects under a parent, labels, cameras and particle systems,
 * then wire each script's fields by hand to the objects it uses. Rock prefabs are made while the
 * Rocks scene is built and are taken out of the live object list. click presses a button by object
 * name and then runs one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The scenes that Unity would load from the project's scene files, built in code in Unity's order:
// 0 "Boot", 1 "Main Menu", 2 "Rocks", 3 "iTween Sample". Each holds what the scripts look up or use.
public static class Scenes {
	/// <summary>
	/// The order fixes what each rock gets by index in rockPrefabs: index 3, Clay Chunk, gets the
	/// trigger emitter and index 4, Combo Rock, the MiniRock script; the same names label the
	/// RockSound entries in boot.
	/// </summary>
	public static readonly string[] rockTypes = { "Normal Rock", "Metal Shard", "Gold Rock", "Clay Chunk", "Combo Rock", "Charged Rock" };

	// Starts the game as Unity does: the first scene loads and its frames begin.
	public static void start (string prefsFile) {
		// Reset comes first, since it clears the object list and reopens the prefs file before any
		// scene is built.
		Engine.reset(prefsFile);
		Engine.scenes.Clear();
		Engine.scenes.Add(new KeyValuePair<string, Action>("Boot", boot));
		Engine.scenes.Add(new KeyValuePair<string, Action>("Main Menu", mainMenu));
		Engine.scenes.Add(new KeyValuePair<string, Action>("Rocks", rocks));
		Engine.scenes.Add(new KeyValuePair<string, Action>("iTween Sample", sample));
		// Boot is at position 0, so it loads as level 0, the index that Engine.load passes to
		// OnLevelWasLoaded.
		Engine.load("Boot");
	}

	// An EZ GUI button press: the button shows its next state, and METHOD goes to the scripts of the object named NAME.
	public static bool click (string method, string name) {
		GameObject target = GameObject.Find(name);
		// An unknown name returns false before any state changes, and the host then prints its
		// error.
		if(target == null) return false;
		UIStateToggleBtn toggle = target.GetComponent<UIStateToggleBtn>();
		// A button without UIStateToggleBtn skips the state change but still gets the message.
		if(toggle != null) toggle.ToggleState();
		target.SendMessage(method);
		// One frame runs so the message's effects show before the next host command: new objects
		// start, and a LoadLevel requested by METHOD is carried out at the frame's end.
		Engine.frame();
		return true;
	}

	/// <summary>
	/// With no parent the object is a root; x and y are local to the parent and z is always 0.
	/// </summary>
	static GameObject make (string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	// Something the player sees: a menu, a button, a mark, an effect.
	static GameObject shown (string name, GameObject parent = null, bool active = true) {
		GameObject go = make(name, parent);
		// The Renderer is what makes show list the object as shown; active false builds it hidden.
		go.AddComponent<Renderer>();
		go.active = active;
		return go;
	}

	static SpriteText text (string name, GameObject parent, string value) {
		SpriteText label = make(name, parent).AddComponent<SpriteText>();
		label.Text = value;
		return label;
	}

	static SpriteText[] rows (string name, GameObject parent) {
		// Three labels with empty text, numbered from 1: rows("Score", menu) gives Score 1, Score
		// 2 and Score 3.
		return Enumerable.Range(1, 3).Select(i => text(name + " " + i, parent, string.Empty)).ToArray();
	}

	static Camera camera (string name, string tag = "Untagged", float size = 10) {
		Camera c = make(name, tag: tag).AddComponent<Camera>();
		// Cameras sit 10 units in front of the scene on z; orthographicSize defaults to 10, and
		// the Particle Camera passes 5.
		c.transform.localPosition = new Vector3(0, 0, -10);
		c.orthographicSize = size;
		return c;
	}

	static AudioClip clip (string name, float length) { return new AudioClip { name = name, length = length }; }

	static ParticleSystem particles (string name, bool prefab = false) {
		ParticleSystem p = make(name).AddComponent<ParticleSystem>();
		// A prefab emitter plays once when started and carries a ParticleDestroyer pointing at its
		// own system; Engine.prefab then removes it from the live objects, so frames no longer run
		// it.
		if(prefab) {
			p.playOnAwake = true;
			p.gameObject.AddComponent<ParticleDestroyer>().particleSystem = p;
			Engine.prefab(p.gameObject);
		}
		return p;
	}

	static void toggle (string name, GameObject parent) {
		GameObject button = shown(name, parent);
		// Sound toggles have exactly two states, Sound On and Sound Off, with a ToggleSound script
		// on the same object.
		button.AddComponent<UIStateToggleBtn>().states = new[] { "Sound On", "Sound Off" };
		button.AddComponent<ToggleSound>();
	}

	static void boot () {
		// Score Manager is made here and is found by name again in the Main Menu scene.
		make("Score Manager").AddComponent<ScoreManager>();
		GameObject audioObject = make("Audio Manager", tag: "Pausable");
		audioObject.AddComponent<AudioSource>();
		AudioManager audio = audioObject.AddComponent<AudioManager>();
		string[] sounds = { "Button Click", "Button Click And Slide", "High Score", "Count Down", "Ambient", "Efficiency Bonus", "Game Loop" };
		// Each sound gets a child AudioSource named after it, in the order of sounds, which is
		// also its index in soundSources.
		audio.soundSources = sounds.Select(s => make(s, audioObject).AddComponent<AudioSource>()).ToArray();
		foreach(AudioSource source in audio.soundSources) {
			// Clips take their object's name; Count Down lasts 14 seconds and the rest 3, which
			// bounds isPlaying for sources that do not loop.
			source.clip = clip(source.gameObject.name, source.gameObject.name == "Count Down" ? 14 : 3);
			source.loop = source.gameObject.name == "Game Loop";
		}
		// One RockSound per rock type, named as in rockTypes, with a 1 second throw clip and two 1
		// second crush clips.
		audio.rockSounds = rockTypes.Select(r => new RockSound { rockName = r, createSound = clip(r + " Throw", 1), crushSound = new[] { clip(r + " Crush 1", 1), clip(r + " Crush 2", 1) } }).ToArray();
		AspectRatioManager aspect = make("Aspect Ratio Manager").AddComponent<AspectRatioManager>();
		string[] ratios = { "SixteenByNine", "FourByThree", "ThreeByTwo", "FiveByThree", "OneTwentyEightBySixtyNine" };
		for(int i = 0; i < ratios.Length; i++) {
			foreach(string scene in new[] { "menu", "rocks" }) {
				// Fields are found by name, built as scene plus ratio plus suffix, so a missing
				// field makes GetField return null and SetValue throw. For i = 1, FourByThree, the
				// menu and rocks fields get scale (0.9, 0.9, 1), offset (0, 1, 0) and size 11.
				typeof(AspectRatioManager).GetField(scene + ratios[i] + "Scale").SetValue(aspect, new Vector3(1 - i * 0.1f, 1 - i * 0.1f, 1));
				typeof(AspectRatioManager).GetField(scene + ratios[i] + "PositionOffset").SetValue(aspect, new Vector3(0, i, 0));
				typeof(AspectRatioManager).GetField(scene + ratios[i] + "OrthographicSize").SetValue(aspect, 10f + i);
			}
		}
		// Sixteen by ten is outside the loop and sets only the rocks orthographic size.
		aspect.rocksSixteenByTenOrthographicSize = 10.5f;
		make("Loader").AddComponent<LoadMainMenu>();
	}

	static void mainMenu () {
		// Only Main Camera carries the MainCamera tag, so Camera.main finds it and not the GUI
		// Camera.
		camera("Main Camera", "MainCamera");
		camera("GUI Camera");
		GameObject menus = make("Menus");
		Animation animations = menus.AddComponent<Animation>();
		MainMenu main = menus.AddComponent<MainMenu>();
		// One Animation component is shared by the main, about and scores menu scripts.
		main.menuAnimations = animations;
		main.mainMenu = shown("Main Menu", menus);
		main.aboutMenu = shown("About Menu", menus);
		main.scoresMenu = shown("Scores Menu", menus);
		toggle("Sound Toggle", main.mainMenu);
		MainMenuScores top = main.mainMenu.AddComponent<MainMenuScores>();
		// Score Manager comes from Boot, so this lookup needs that object to have lived through
		// the scene change; otherwise GetComponent is called on null.
		top.scoreManager = GameObject.Find("Score Manager").GetComponent<ScoreManager>();
		top.nameTime = rows("Top Name", main.mainMenu);
		top.scores = rows("Top Score", main.mainMenu);
		AboutMenu about = main.aboutMenu.AddComponent<AboutMenu>();
		about.website = "http://www.example.com/rocks";
		about.menuAnimations = animations;
		ScoresMenu scores = main.scoresMenu.AddComponent<ScoresMenu>();
		main.scoresMenuScript = scores;
		scores.menuAnimations = animations;
		scores.scores = rows("Score", main.scoresMenu);
		scores.playerNames = rows("Name", main.scoresMenu);
		scores.times = rows("Date", main.scoresMenu);
		scores.boothInfo = shown("Booth Info", main.scoresMenu);
		// Of the booth texts, only the alternate one starts hidden.
		scores.boothInfoAlternate = shown("Booth Info Alternate", main.scoresMenu, false);
		scores.promotionDisclaimer = shown("Promotion Disclaimer", main.scoresMenu);
		// The loading screen is a root object that starts hidden, and its LoadingScreen script
		// holds the Menus object.
		main.loadingScreen = shown("Loading Screen", null, false);
		main.loadingScreen.AddComponent<LoadingScreen>().menu = menus;
	}

	static GameObject[] rockPrefabs () {
		// Per type, in rockTypes order: the score values, and the top of each type's frequency
		// range on 0 to 99.
		int[] values = { 10, 0, 25, 15, 5, 20 };
		int[] lastOfRange = { 59, 67, 74, 84, 94, 99 };
		GameObject[] prefabs = new GameObject[rockTypes.Length];
		for(int i = 0; i < rockTypes.Length; i++) {
			GameObject go = make(rockTypes[i], tag: "Pausable");
			// Rocks are the only objects given layer 8 here, the layer that Control's mask 1 << 8
			// selects, so a raycast with that mask can hit only rocks.
			go.layer = 8;
			// Scale 2 makes each rock's collider a 2 by 2 by 2 box.
			go.transform.localScale = new Vector3(2, 2, 2);
			go.AddComponent<Rigidbody>();
			go.AddComponent<Collider>();
			go.AddComponent<Renderer>();
			Rock rock = i == 4 ? go.AddComponent<MiniRock>() : go.AddComponent<Rock>();
			rock.rockType = rockTypes[i];
			rock.scoreValue = values[i];
			rock.minForce = 65;
			rock.maxForce = 80;
			rock.minRotation = -90;
			rock.maxRotation = 90;
			// The ranges follow one another without gaps: Normal Rock 0 to 59, Metal Shard 60 to
			// 67, Gold Rock 68 to 74, Clay Chunk 75 to 84, Combo Rock 85 to 94 and Charged Rock 95
			// to 99, the same at every speed.
			rock.slowFrequencyRange = rock.mediumFrequencyRange = rock.fastFrequencyRange = new Vector2(i == 0 ? 0 : lastOfRange[i - 1] + 1, lastOfRange[i]);
			rock.emitter = particles(rockTypes[i] + " Emitter", true).gameObject;
			if(rock is MiniRock mini) {
				mini.upForce = 17;
				mini.colliderPauseTime = 0.5f;
			}
			prefabs[i] = go;
			// Each rock leaves the live object list, so frames never run it.
			Engine.prefab(go);
		}
		// Only the Clay Chunk emitter becomes a trigger tagged Clay, a 6 unit box that stays alive
		// for 4 seconds.
		GameObject clay = prefabs[3].GetComponent<Rock>().emitter;
		clay.tag = "Clay";
		clay.transform.localScale = new Vector3(6, 6, 6);
		clay.AddComponent<Collider>().isTrigger = true;
		clay.GetComponent<ParticleSystem>().duration = 4;
		return prefabs;
	}

	static void rocks () {
		Camera main = camera("Main Camera", "MainCamera");
		camera("Particle Camera", size: 5).gameObject.AddComponent<ParticleCamera>().mainCamera = main;
		camera("GUI Camera");
		camera("Pause Menu Camera");
		GameObject playArea = make("Play Area", tag: "Play Area");
		// The play area is a trigger box centred on the origin, from -22 to 22 on x and -17 to 17
		// on y; both throwers, at y -12, lie inside it.
		playArea.transform.localScale = new Vector3(44, 34, 20);
		playArea.AddComponent<Collider>().isTrigger = true;

		GameObject background = make("Background");
		BackgroundEffects effects = background.AddComponent<BackgroundEffects>();
		effects.metalEffect = shown("Metal FX", background, false);
		effects.goldEffect = shown("Gold FX", background, false);
		effects.chargedEffect = shown("Charged FX", background, false);
		Background mill = shown("Mill", background, true).AddComponent<Background>();
		// Mill is the spinning background, turning 30 degrees a second while it spins.
		mill.spinSpeed = 30;

		GameObject status = make("Status GUI");
		SpriteText scoreText = text("Score", status, "0");
		Score score = scoreText.gameObject.AddComponent<Score>();
		score.scoreText = scoreText;
		Control control = make("Control", tag: "Pausable").AddComponent<Control>();
		EfficiencyBar bar = shown("Efficiency Bar", status).AddComponent<EfficiencyBar>();
		bar.efficiencyBarSlider = bar.gameObject.AddComponent<UISlider>();
		bar.efficiencyBarSlider.knob = shown("Knob", bar.gameObject);
		bar.efficiencyBarSlider.length = 8;
		bar.percentage = text("Percentage", bar.gameObject, string.Empty);
		bar.controlScript = control;
		bar.multiplierParticles = new[] { particles("Efficiency 25"), particles("Efficiency 50"), particles("Efficiency 75"), particles("Efficiency 100") };

		control.layer = 1 << 8;
		control.fingerTrailTransform = make("Finger Trail", control.gameObject).transform;
		control.millStopLength = 3;
		control.background = mill;
		control.efficiencyBar = bar;
		control.backgroundEffects = effects;
		control.mainCamera = main;
		control.particleZPosition = -1;
		control.scoreValueParticles = new[] { particles("Slice"), particles("Combo x2"), particles("Combo x3"), particles("Combo x4") };
		// Seven slots, with 1 and 2 left null; only the two showers are prefabs.
		control.specialRockParticles = new[] { particles("Charged Burst"), null, null, particles("Gold Burst"), particles("Metal Burst"), particles("Charged Shower", true), particles("Gold Shower", true) };

		GameObject throwers = make("Rock Throwers", tag: "Pausable");
		GameObject[] prefabs = rockPrefabs();
		foreach(float x in new[] { -6f, 6f }) {
			// Each thrower is a holder tagged Rock Thrower at x -6 or 6 and y -12, with the script
			// on a child; both throwers share the same prefabs, Score and Control.
			GameObject holder = make(x < 0 ? "Left Thrower" : "Right Thrower", throwers, x, -12, "Rock Thrower");
			RockThrower thrower = make("Rock Thrower", holder).AddComponent<RockThrower>();
			thrower.minSlowTime = 1.5f;
			thrower.maxSlowTime = 2.5f;
			thrower.minMediumTime = 1f;
			thrower.maxMediumTime = 1.8f;
			thrower.minFastTime = 0.5f;
			thrower.maxFastTime = 1.2f;
			thrower.minX = -3;
			thrower.maxX = 3;
			thrower.rocks = prefabs;
			thrower.scoreScript = score;
			thrower.controlScript = control;
		}

		GameObject pauseMenu = shown("Pause Menu");
		toggle("Pause Sound Toggle", pauseMenu);
		PauseMenu pause = pauseMenu.AddComponent<PauseMenu>();
		PauseButton pauseButton = shown("Pause Button", status).AddComponent<PauseButton>();
		// The PauseMenu and PauseButton scripts reference the same two objects.
		pause.pauseButton = pauseButton.pauseButton = pauseButton.gameObject;
		pause.pauseMenu = pauseButton.pauseMenu = pauseMenu;
		pause.mainMenuSceneName = "Main Menu";
		// The pause menu is hidden only after wiring, together with its sound toggle child.
		pauseMenu.SetActiveRecursively(false);

		GameObject menu = shown("Game Over Menu");
		GameOver gameOver = make("Game Over", menu).AddComponent<GameOver>();
		// The Game Over script's object starts inactive while its menu stays shown.
		gameOver.gameObject.active = false;
		gameOver.initialScoreText = text("Round Score", menu, "Score: ");
		gameOver.totalScoreText = text("Total Score", menu, "Total: ");
		gameOver.score = score;
		gameOver.mainMenuSceneName = "Main Menu";
		gameOver.scoreText = rows("Top Score", menu);
		gameOver.nameText = rows("Top Name", menu);
		gameOver.timeText = rows("Top Date", menu);
		// The Earned and Missed objects share this order, so index i in bonusActive and
		// bonusInactive is the same bonus.
		string[] bonuses = { "Five Rock Collection", "Ten Rock Collection", "Forty Niner", "All Stuck Together", "Charged Up", "Hardly Workin'", "Missin' Out", "Workin' Hard", "Workin' Overtime" };
		gameOver.bonusActive = bonuses.Select(b => shown(b + " Earned", menu)).ToArray();
		gameOver.bonusInactive = bonuses.Select(b => shown(b + " Missed", menu)).ToArray();
		gameOver.statusGUI = status;
		gameOver.nameEntry = shown("Name Entry", menu);
		gameOver.nameEntryText = text("Player Name", gameOver.nameEntry, "Player's Name");
		gameOver.submitButton = shown("Submit Button", gameOver.nameEntry);
		gameOver.savedButton = shown("Saved Button", gameOver.nameEntry);
		gameOver.highScoreNotAchieved = shown("High Score Not Achieved", menu);

		FadeCamera fade = make("Fade Camera").AddComponent<FadeCamera>();
		// Black with alpha 0 starts fully transparent.
		fade.black = new Material { name = "Black", color = new Color(0, 0, 0, 0) };
		fade.gameOverMenu = menu;
		Timer timer = text("Timer", status, "90").gameObject.AddComponent<Timer>();
		// Timer shows 90 at first and is tagged Pausable, like the Control, the throwers and the
		// audio manager.
		timer.gameObject.tag = "Pausable";
		timer.timerText = timer.GetComponent<SpriteText>();
		timer.rockThrowers = throwers;
		timer.backgroundScript = mill;
		timer.fadeCamera = fade;
	}

	static void sample () {
		camera("Main Camera", "MainCamera");
		// The iTween sample has only a main camera and its info script.
		make("Sample Info").AddComponent<SampleInfo>();
	}
}
