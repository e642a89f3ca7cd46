/*
 * Plays the game the way a player would, scene by scene, using Scenes.click, Engine.wait,
 * Engine.frame and the rock and swipe helpers from Game. Each test checks three things: what the
 * labels show, what lines the game writes to the console, and what it keeps in PlayerPrefs. Each
 * test begins at the main menu that the Game constructor builds. A test that calls start again
 * rebuilds the menu at a new screen size, but the PlayerPrefs file stays, so saved scores carry
 * over.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the game does, played through the example's scenes.
public class PlayTests : Game {
	[Fact]
	public void bootReadsTheDefaultTableLoadsTheMainMenuAndKeepsTheManagers () {
		Assert.Equal("Main Menu", Application.loadedLevelName);
		// The default table's scores are 120, 76 and 23, and later tests rank new scores against
		// these numbers.
		Assert.Equal(new[] { "120", "76", "23" }, new[] { 1, 2, 3 }.Select(i => text("Top Score " + i)));
		Assert.Equal("Player 3\n12/15/2008", text("Top Name 3"));
		ScoreManager manager = scoreManager;
		AudioManager audio = find<AudioManager>("Audio Manager");
		toRocks();
		Assert.Equal("Rocks", Application.loadedLevelName);
		// Same checks identity: the score and audio managers found after Rocks loads are the very
		// objects found in the menu, so they survive the level change.
		Assert.Same(manager, scoreManager);
		Assert.Same(audio, find<AudioManager>("Audio Manager"));
		Assert.NotNull(GameObject.Find("Aspect Ratio Manager"));
	}

	[Theory]
	[InlineData(1920, 1080, 0)]
	[InlineData(1024, 768, 1)]
	[InlineData(1440, 960, 2)]
	[InlineData(1280, 768, 3)]
	[InlineData(1280, 690, 4)]
	[InlineData(1280, 800, -1)]
	public void eachAspectGetsItsSettingsInTheMenuAndInRocks (int width, int height, int pick) {
		start(width, height);
		// The pick column names the expected settings row. For pick 2 (1440×960) the menu scales
		// to 1 − 0.2 = 0.8, the GUI camera's size is 12 and it sits at y −2. 1280×800 matches no
		// row, so pick −1 keeps scale 1 and size 10 in the menu but expects 10.5 in Rocks.
		float scale = pick < 0 ? 1 : 1 - pick * 0.1f;
		Assert.Equal(scale, GameObject.Find("Menus").transform.localScale.x, 4);
		Assert.Equal(pick < 0 ? 10 : 10 + pick, find<Camera>("GUI Camera").orthographicSize);
		Assert.Equal(-System.Math.Max(pick, 0), find<Camera>("GUI Camera").transform.position.y, 4);
		toRocks();
		// Game Over Menu exists but is inactive, so Find misses it, while any, which ignores
		// activity, still reaches its scale.
		Assert.Null(GameObject.Find("Game Over Menu"));
		Assert.Equal(scale, any("Game Over Menu").transform.localScale.x, 4);
		Assert.Equal(pick < 0 ? 10.5f : 10 + pick, find<Camera>("Pause Menu Camera").orthographicSize);
		Assert.Equal(pick < 0 ? 10.5f : 10 + pick, find<Camera>("GUI Camera").orthographicSize);
	}

	[Fact]
	public void startGameFadesOutShowsTheLoadingScreenAndLoadsRocks () {
		// Waits out the opening fade so the ambient light is near full before Start Game is
		// clicked.
		Engine.wait(2.1f);
		Assert.True(RenderSettings.ambientLight.r > 0.95f);
		said();
		Scenes.click("startGame", "Menus");
		Assert.Contains("sound: Button Click", said());
		// About two seconds after the click the loading screen has replaced the menus, and about
		// two more seconds load Rocks.
		Engine.wait(2.1f);
		Assert.NotNull(GameObject.Find("Loading Screen"));
		Assert.Null(GameObject.Find("Menus"));
		Engine.wait(2.1f);
		Assert.Equal("Rocks", Application.loadedLevelName);
	}

	[Fact]
	public void aboutMenuSlidesOpensTheWebsiteAndWritesItsLines () {
		Scenes.click("goToAboutMenu", "Menus");
		Assert.Contains("sound: Button Click And Slide\nanimation: MainToAbout", said());
		Scenes.click("launchWebsite", "About Menu");
		Assert.Contains("open URL: http://www.example.com/rocks", said());
		Scenes.click("showInfo", "About Menu");
		Scenes.click("showRules", "About Menu");
		Scenes.click("returnToMainMenu", "About Menu");
		Assert.Contains("Show Info\nShow Rules\nsound: Button Click And Slide\nanimation: AboutToMain", said());
	}

	[Fact]
	public void scoresMenuFillsItsRowsFromTheTableAndShowsTheAlternateBoothInfo () {
		// A 500 added before opening the menu takes the first row, dated today, and pushes the
		// default 120 down to the second row.
		scoreManager.addPlayerToScoreBoard(500, "Zed");
		Scenes.click("goToScoresMenu", "Menus");
		Assert.Contains("animation: MainToScores", said());
		Assert.Equal(new[] { "500", "Zed", "120", "Player 1" }, new[] { "Score 1", "Name 1", "Score 2", "Name 2" }.Select(text));
		Assert.Equal(System.DateTime.Now.ToShortDateString(), text("Date 1"));
		Assert.NotNull(GameObject.Find("Booth Info Alternate"));
		Assert.Null(GameObject.Find("Promotion Disclaimer"));
		Assert.Null(GameObject.Find("Booth Info"));
		Scenes.click("showTopScores", "Scores Menu");
		Scenes.click("showBoothInfo", "Scores Menu");
		Scenes.click("returnToMainMenu", "Scores Menu");
		Assert.Contains("Top Scores\nBooth Info\nsound: Button Click And Slide\nanimation: ScoresToMain", said());
	}

	[Fact]
	public void soundTogglesMuteEverySoundAndStartInTheMatchingState () {
		// Muting in the main menu carries into Rocks: no sound line is written there, and the
		// pause menu's toggle starts as Sound Off. Turning that toggle back on lets the unpause
		// click sound again.
		Scenes.click("toggleSound", "Sound Toggle");
		Assert.Equal("Sound Off", find<UIStateToggleBtn>("Sound Toggle").StateName);
		said();
		toRocks(true);
		Assert.DoesNotContain("sound:", said());
		Scenes.click("pauseGame", "Pause Button");
		Engine.frame();
		Assert.Equal("Sound Off", find<UIStateToggleBtn>("Pause Sound Toggle").StateName);
		Scenes.click("toggleSound", "Pause Sound Toggle");
		Assert.Equal("Sound On", find<UIStateToggleBtn>("Pause Sound Toggle").StateName);
		Scenes.click("unpauseGame", "Pause Menu");
		Assert.Contains("sound: Button Click", said());
	}

	[Fact]
	public void theClockCountsDownSpeedsUpTheThrowersStopsTheMillAndEndsTheRound () {
		toRocks(true);
		// The waits add up from the round's start in toRocks. The timer shows 89 at 4.1 s, every
		// throwRate is 1 by 14.2 s and 2 by 54.2 s, and the countdown has sounded by 80.2 s.
		Engine.wait(4.1f);
		Assert.Equal("89", text("Timer"));
		Engine.wait(10.1f);
		Assert.All(throwers(), t => Assert.Equal(1, get<int>(t, "throwRate")));
		Engine.wait(40);
		Assert.All(throwers(), t => Assert.Equal(2, get<int>(t, "throwRate")));
		said();
		Engine.wait(26);
		Assert.True(find<AudioManager>("Audio Manager").playCountDown);
		Assert.Contains("sound: Count Down", said());
		Engine.wait(12);
		// At 92.2 s the mill still turns, slower than before. Two seconds later
		// Background.stopMill has brought spinSpeed to exactly 0, matching its two-second
		// slowdown.
		Background mill = find<Background>("Mill");
		Assert.InRange(mill.spinSpeed, 0.1f, 29);
		Engine.wait(2);
		Assert.Equal(0, mill.spinSpeed);
		// The timer and the throwers are already gone here, yet the game over menu appears only
		// about a second later.
		Assert.Null(GameObject.Find("Timer"));
		Assert.Null(GameObject.Find("Rock Throwers"));
		Assert.Null(GameObject.Find("Game Over Menu"));
		Engine.wait(1.1f);
		Assert.NotNull(GameObject.Find("Game Over Menu"));
	}

	[Fact]
	public void aRockIsThrownFliesUnderGravityAndAMissedGoldRockLosesFortyNiner () {
		toRocks(true);
		Engine.wait(2.6f);
		Assert.Contains(Engine.objects, o => o.GetComponent<Rock>() != null);
		foreach(RockThrower t in throwers()) t.pause();
		said();
		// rocks[2] is the gold rock and has its own throw sound. After one second of flight its
		// vertical velocity has dropped by 9.8. Once it is gone unsliced, Forty Niner is lost
		// while Missin' Out holds.
		throwers()[0].throwRock(2);
		GameObject gold = Engine.objects.Last();
		Engine.frame();
		Assert.Contains("sound: Gold Rock Throw", said());
		float rising = gold.GetComponent<Rigidbody>().velocity.y;
		Engine.wait(1);
		Assert.Equal(rising - 9.8f, gold.GetComponent<Rigidbody>().velocity.y, 1);
		Engine.wait(6);
		Assert.DoesNotContain(gold, Engine.objects);
		Assert.False(scoreManager.getFortyNinerBonus());
		Assert.True(scoreManager.getMissinOutBonus());
	}

	[Fact]
	public void aSwipeSlicesRocksForTheirValueTimesTheSlicesAndAMetalShardStopsSlicing () {
		toRocks();
		// Two normal rocks cut by one swipe score 30 together and report a combo of two.
		rock(0, -5, 2);
		rock(0, 5, 2);
		said();
		swipe(-5, 2, 5, 2);
		Assert.Equal("30", text("Score"));
		string saw = said();
		Assert.Contains("sound: Normal Rock Crush", saw);
		Assert.Contains("particles: Combo x2", saw);
		// A metal shard (rocks[1]) scores nothing and stops the mill. A normal rock sliced right
		// after it also scores nothing, but three seconds later the same slice adds 10.
		rock(1, 0, 0);
		swipe(0, 0, 0, 0);
		Assert.Equal("30", text("Score"));
		Assert.Contains("Mill Stopped", said());
		rock(0, -5, 0);
		swipe(-5, 0, -5, 0);
		Assert.Equal("30", text("Score"));
		Engine.wait(3);
		rock(0, -5, 0);
		swipe(-5, 0, -5, 0);
		Assert.Equal("40", text("Score"));
	}

	[Fact]
	public void slicesFillTheEfficiencyBarShownOnItsKnob () {
		// Three normal rocks in one swipe fill the bar to 15%, and the Percentage label rides on
		// the slider's knob as its child.
		toRocks();
		rock(0, -6, 0);
		rock(0, 0, 0);
		rock(0, 6, 0);
		swipe(-6, 0, 0, 0, 6, 0);
		Assert.Equal("15%", text("Percentage"));
		Assert.Same(find<UISlider>("Efficiency Bar").GetKnob().transform, GameObject.Find("Percentage").transform.parent);
	}

	[Fact]
	public void theMillTurnsStopsForAMetalShardAndTheEffectsShowForTheirSeconds () {
		toRocks();
		Transform mill = GameObject.Find("Mill").transform;
		float angle = mill.eulerAngles.z;
		// One second of spin turns the mill 30 degrees, which is how the test reads the mill's
		// turn rate.
		Engine.wait(1);
		Assert.Equal(angle + 30, mill.eulerAngles.z, 1);
		rock(2, 5, 0);
		rock(1, 0, 0);
		// Slicing a gold rock and a metal shard together holds the mill still for about three
		// seconds while both effects show. The metal effect ends when the mill restarts, and the
		// gold effect is gone about eight seconds after the slice.
		swipe(5, 0, 0, 0);
		angle = mill.eulerAngles.z;
		Engine.wait(2.9f);
		Assert.Equal(angle, mill.eulerAngles.z);
		Assert.NotNull(GameObject.Find("Metal FX"));
		Assert.NotNull(GameObject.Find("Gold FX"));
		Engine.wait(1);
		Assert.True(mill.eulerAngles.z > angle);
		Assert.Null(GameObject.Find("Metal FX"));
		Engine.wait(4.2f);
		Assert.Null(GameObject.Find("Gold FX"));
	}

	[Fact]
	public void pauseFreezesRocksClockAndSlicingThenContinueRestartAndQuit () {
		toRocks(true);
		Engine.wait(4.5f);
		GameObject flying = rock(0, 0, -5);
		Engine.frame();
		Vector3 velocity = flying.GetComponent<Rigidbody>().velocity;
		said();
		Scenes.click("pauseGame", "Pause Button");
		Assert.Contains("stop game loop", said());
		Vector3 at = flying.transform.position;
		string clock = text("Timer");
		int rocks = Engine.objects.Count(o => o.GetComponent<Rock>() != null);
		// For three paused seconds the flying rock keeps its height, the timer text stays, no rock
		// is added or removed, a swipe over the rock scores nothing, and the pause button stays
		// hidden.
		Engine.wait(3);
		swipe(at.x, at.y, at.x, at.y);
		Assert.Equal(at.y, flying.transform.position.y);
		Assert.Equal(clock, text("Timer"));
		Assert.Equal(rocks, Engine.objects.Count(o => o.GetComponent<Rock>() != null));
		Assert.Equal("0", text("Score"));
		Assert.Null(GameObject.Find("Pause Button"));
		Scenes.click("unpauseGame", "Pause Menu");
		// Unpausing resumes from the stored velocity: the expected value is one frame's gravity,
		// 9.8 × 0.02, below the velocity read before the pause.
		Assert.Equal(velocity.y - 9.8f * 0.02f, flying.GetComponent<Rigidbody>().velocity.y, 3);
		Assert.Null(GameObject.Find("Pause Menu"));
		Scenes.click("pauseGame", "Pause Button");
		Score score = find<Score>("Score");
		Scenes.click("restartGame", "Pause Menu");
		Assert.Equal("Rocks", Application.loadedLevelName);
		// Restart reloads Rocks, so the Score component is a new object.
		Assert.NotSame(score, find<Score>("Score"));
		Scenes.click("pauseGame", "Pause Button");
		Scenes.click("quitGame", "Pause Menu");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void gameOverAddsTheBonusesAndAPlacingPlayerIsSavedInTheTopThree () {
		// A round with no slices ends with score 0, and the total of 1200 is the default bonuses
		// alone. That beats the table's third score, so name entry is offered.
		toRocks();
		Engine.wait(95.2f);
		Assert.Equal("Score: 0", text("Round Score"));
		Assert.Equal("Total: 1200", text("Total Score"));
		Assert.NotNull(GameObject.Find("Forty Niner Earned"));
		Assert.NotNull(GameObject.Find("Five Rock Collection Missed"));
		Assert.Null(GameObject.Find("High Score Not Achieved"));
		Assert.Null(GameObject.Find("Score"));
		Scenes.click("enterName", "Game Over");
		Assert.Contains("keyboard opens: Player's Name", said());
		Engine.type("Ann");
		Engine.frame();
		Assert.Equal("Ann", text("Player Name"));
		Scenes.click("saveScore", "Game Over");
		Assert.Equal(new[] { "1200", "Ann", "120" }, new[] { "Top Score 1", "Top Name 1", "Top Score 2" }.Select(text));
		Assert.NotNull(GameObject.Find("Saved Button"));
		Assert.Null(GameObject.Find("Submit Button"));
		// Saving as Ann puts 1200 first. A second save as Bob renames that same row rather than
		// adding another, so 76 only drops to third.
		Scenes.click("enterName", "Game Over");
		Engine.type("Bob");
		Engine.frame();
		Scenes.click("saveScore", "Game Over");
		Assert.Equal("Bob", text("Top Name 1"));
		Assert.Equal("76", text("Top Score 3"));


		// Starting again reads PlayerPrefs back, and Bob's name and today's date share the first
		// name label on two lines.
		start(1920, 1080);
		Assert.Equal(new[] { "1200", "Bob\n" + System.DateTime.Now.ToShortDateString() }, new[] { "Top Score 1", "Top Name 1" }.Select(text));
		// Three scores of 5000 fill the table, so 1200 no longer places and no name entry appears.
		for(int i = 0; i < 3; i++) scoreManager.addPlayerToScoreBoard(5000, "Best");
		toRocks();
		Engine.wait(95.2f);
		Assert.NotNull(GameObject.Find("High Score Not Achieved"));
		Assert.Null(GameObject.Find("Name Entry"));
		Scenes.click("restartGame", "Game Over");
		Assert.Equal("0", text("Score"));
		Engine.wait(95.2f);
		Scenes.click("quitGame", "Game Over");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void musicPlaysInRocksAndFadesOutOnPauseAndInOnResume () {
		// Ambient sound starts with the level and the game loop about a second later, at volume 1.
		// A pause fades the loop to near 0 within a second and stops the Audio Manager's source,
		// and unpausing brings the loop back to 1 within a second.
		toRocks();
		AudioSource loop = GameObject.Find("Game Loop").GetComponent<AudioSource>();
		Assert.Contains("sound: Ambient", said());
		Engine.wait(1.1f);
		Assert.Contains("sound: Game Loop", said());
		Engine.wait(5);
		Assert.Equal(1, loop.volume);
		Scenes.click("pauseGame", "Pause Button");
		Engine.wait(1);
		Assert.InRange(loop.volume, 0, 0.001f);
		Assert.False(find<AudioSource>("Audio Manager").isPlaying);
		Scenes.click("unpauseGame", "Pause Menu");
		Engine.wait(1);
		Assert.Equal(1, loop.volume);
	}

	[Fact]
	public void particlesFollowTheMainCameraAndEmittersGoWhenDone () {
		// Slicing the gold rock at the origin bursts at z −1, and both the emitter and the shower
		// are removed within a second.
		toRocks();
		Assert.Equal(10, find<Camera>("Particle Camera").orthographicSize);
		rock(2, 0, 0);
		swipe(0, 0, 0, 0);
		string saw = said();
		Assert.Contains("particles: Gold Burst at (0.0, 0.0, -1.0)", saw);
		Assert.Contains("particles: Gold Shower", saw);
		Assert.Contains("particles: Gold Rock Emitter", saw);
		Assert.NotNull(GameObject.Find("Gold Rock Emitter"));
		Engine.wait(1);
		Assert.Null(GameObject.Find("Gold Rock Emitter"));
		Assert.Null(GameObject.Find("Gold Shower"));
	}

	[Fact]
	public void theITweenSampleShowsItsLinesAndOpensTheSite () {
		// The sample scene draws three GUILayout lines each frame, the third a button.
		// Engine.press makes that button answer true once on the next frame, which opens its link.
		Engine.load("iTween Sample");
		Engine.frame();
		Assert.Equal(3, Engine.gui.Count);
		Assert.Equal("button: http://itween.pixelplacement.com", Engine.gui[2]);
		Engine.press("http://itween.pixelplacement.com");
		Engine.frame();
		Assert.Contains("open URL: http://itween.pixelplacement.com", said());
	}
}
