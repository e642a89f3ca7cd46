/*
 * Checks the rules beneath play directly: how the score table ranks and stores players,
 * ScoreManager's bonus sums and placement checks, and how throwers choose rocks. It also covers
 * score multipliers and collections, the efficiency bar's thresholds, and clay and mini rock
 * physics. thrownDuring and slice build on Game's rock and swipe helpers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that play rests on.
public class RuleTests : Game {
	[Fact]
	public void scoreInfoRanksNewPlayersRenamesAndReadsTheSavedTableBack () {
		ScoreInfo info = new ScoreInfo();
		info.initialize();
		Assert.Equal(new[] { 120, 76, 23 }, info.getScores());
		// Against 120, 76 and 23, the two 200s and the 120 make the top three, so 100 and 50 fall
		// out. A stays above C at the equal score.
		info.addNewPlayer(new PlayerInfo(100, "B", new DateTime(2020, 1, 2)));
		info.addNewPlayer(new PlayerInfo(200, "A", new DateTime(2020, 1, 2)));
		info.addNewPlayer(new PlayerInfo(200, "C", new DateTime(2020, 3, 4)));
		info.addNewPlayer(new PlayerInfo(50, "D", new DateTime(2020, 1, 2)));
		Assert.Equal(new[] { "A", "C", "Player 1" }, info.playerInfo.Select(p => p.name));
		// The 120 row is renamed and the table is stored, and a second ScoreInfo initialised
		// afterwards reads the same rows back.
		info.updatePlayerName(120, "One");
		info.setPlayerInfo(info.playerInfo);
		ScoreInfo read = new ScoreInfo();
		read.initialize();
		Assert.Equal(new[] { "200", "C", "03/04/2020" }, read.playerInfo[1].getStringArray());
		Assert.Equal(new[] { "120", "One", "09/14/1985" }, read.playerInfo[2].getStringArray());
	}

	[Fact]
	public void scoreManagerSumsTheEarnedBonusesAndPlacesScoresAgainstTheTable () {
		ScoreManager manager = scoreManager;
		// The four bonuses that start earned sum to 1200. Setting the five others adds 1400,
		// giving 2600, and clearing the first four leaves 1400.
		Assert.Equal(1200, manager.addAchievmentBonus());
		manager.achievedFiveRockCollection();
		manager.achievedTenRockCollection();
		manager.setHardlyWorkinBonus(true);
		manager.setWorkinHardBonus(true);
		manager.setWorkinOvertimeBonus(true);
		Assert.Equal(2600, manager.addAchievmentBonus());
		manager.setFortyNiner(false);
		manager.setChargedUp(false);
		manager.setAllStuckTogether(false);
		manager.setMissinOut(false);
		Assert.Equal(1400, manager.addAchievmentBonus());
		// Placing needs more than the third score of 23, and a high score needs more than the top
		// score of 120.
		Assert.False(manager.achievedHighScorePlacement(23));
		Assert.True(manager.achievedHighScorePlacement(24));
		Assert.False(manager.checkForHighScore(120));
		Assert.True(manager.checkForHighScore(121));
	}

	static string[] thrownDuring (float seconds) {
		var before = Engine.objects.ToList();
		Engine.wait(seconds);
		// Returns the distinct rock types among the Rock objects created during the wait.
		return Engine.objects.Except(before).Select(o => o.GetComponent<Rock>()).Where(r => r != null).Select(r => r.getRockType()).Distinct().ToArray();
	}

	static void slice (int index) {
		rock(index, 0, 0);
		swipe(0, 0, 0, 0);
	}

	[Fact]
	public void throwersPickByFrequencyAndSwapGoldAndChargedRocksWhileABonusRuns () {
		toRocks(true);
		foreach(Rock kind in throwers()[0].rocks.Select(r => r.GetComponent<Rock>())) {
			// Only Charged Rock's range, 0 to 99, can match a pick; the others, −1 to −1, never
			// do, so any other type thrown comes from a bonus swap.
			kind.slowFrequencyRange = kind.mediumFrequencyRange = kind.fastFrequencyRange = kind.rockType == "Charged Rock" ? new Vector2(0, 99) : new Vector2(-1, -1);
		}
		Assert.Equal(new[] { "Charged Rock" }, thrownDuring(2.6f));
		// Slicing the gold rock makes the throwers send normal rocks for about 7.5 s before
		// charged rocks return. Slicing rocks[5] does the same and also sets rateMultiplier to 2.5
		// until about 8.1 s after the slice.
		slice(2);
		Assert.Equal(new[] { "Normal Rock" }, thrownDuring(7.5f));
		Assert.Equal(new[] { "Charged Rock" }, thrownDuring(2.6f));
		slice(5);
		Assert.All(throwers(), t => Assert.Equal(2.5f, get<float>(t, "rateMultiplier")));
		Assert.Equal(new[] { "Normal Rock" }, thrownDuring(7.5f));
		Engine.wait(0.6f);
		Assert.All(throwers(), t => Assert.Equal(1, get<float>(t, "rateMultiplier")));
	}

	[Fact]
	public void goldAndEfficiencyMultiplySlicesAndStreaksOfOneTypeEarnTheCollections () {
		toRocks();
		said();
		// The gold slice scores 125 and clears Missin' Out. Under the 50% bar a normal slice adds
		// 150, while eight seconds later one adds 100.
		slice(2);
		Assert.Equal("125", text("Score"));
		Assert.False(scoreManager.getMissinOutBonus());
		find<EfficiencyBar>("Efficiency Bar").changePercentage(50);
		Engine.frame();
		slice(0);
		Assert.Equal("275", text("Score"));
		Engine.wait(8);
		slice(0);
		Assert.Equal("375", text("Score"));
		// said was last cleared before the first slice, so the high score sound plays only once
		// across these slices.
		Assert.Single(said().Split('\n'), l => l == "sound: High Score");
		// The gold slice does not count toward the streak. Normal slices five and ten, counted
		// from the one at 50%, earn the collections.
		for(int i = 0; i < 2; i++) slice(0);
		Assert.False(scoreManager.getFiveRockCollectionBonus());
		slice(0);
		Assert.True(scoreManager.getFiveRockCollectionBonus());
		for(int i = 0; i < 4; i++) slice(0);
		Assert.False(scoreManager.getTenRockCollectionBonus());
		slice(0);
		Assert.True(scoreManager.getTenRockCollectionBonus());
	}

	[Fact]
	public void theEfficiencyBarSetsMultipliersAtItsThresholdsAndEarnsTheTimedBonuses () {
		toRocks();
		EfficiencyBar bar = find<EfficiencyBar>("Efficiency Bar");
		Control control = find<Control>("Control");
		// The percentages add up to 20, 30, 60, 80 and then 130, which shows as 100%. Each step
		// past the first sounds the bonus and raises efficiencyMultiplier by 5.
		int[] percentages = { 20, 10, 30, 20, 50 };
		int[] multipliers = { 0, 5, 10, 15, 20 };
		for(int i = 0; i < percentages.Length; i++) {
			said();
			bar.changePercentage(percentages[i]);
			Engine.frame();
			Assert.Equal(i > 0, said().Contains("sound: Efficiency Bonus"));
			Assert.Equal(multipliers[i], get<int>(control, "efficiencyMultiplier"));
		}
		Assert.Equal("100%", text("Percentage"));
		// Holding 100% earns Hardly Workin' by 15 s, Workin' Hard by 25 s and Workin' Overtime by
		// 40 s. A metal shard then empties the bar and clears the multiplier.
		Engine.wait(15);
		Assert.True(scoreManager.getHardlyWorkinBonus());
		Assert.False(scoreManager.getWorkinHardBonus());
		Engine.wait(10);
		Assert.True(scoreManager.getWorkinHardBonus());
		Assert.False(scoreManager.getWorkinOvertimeBonus());
		Engine.wait(15);
		Assert.True(scoreManager.getWorkinOvertimeBonus());
		slice(1);
		Engine.frame();
		Assert.Equal("0%", text("Percentage"));
		Assert.Equal(0, get<int>(control, "efficiencyMultiplier"));
	}

	[Fact]
	public void rocksSlowInClayAndSpeedUpLeavingItAndMiniRocksPopUpWithTheirColliderOff () {
		toRocks();
		// After slicing rocks[3] the test expects clay: a rock inside it falls at 0.4 × 9.8, and
		// once moved out to y 6 it falls at 0.8 × 9.8.
		slice(3);
		GameObject thrown = rock(0, 0, -1);
		Engine.frame();
		Rock normal = thrown.GetComponent<Rock>();
		Assert.Equal(-9.8f * 0.4f, get<float>(normal, "gravity"), 4);
		float inside = thrown.GetComponent<Rigidbody>().velocity.y;
		thrown.transform.position = new Vector3(0, 6, 0);
		Engine.frame();
		Assert.Equal(-9.8f * 0.8f, get<float>(normal, "gravity"), 4);
		// Leaving the clay doubles the vertical velocity reached after one frame at the clay
		// gravity of 0.4 × −9.8 × 0.02.
		Assert.Equal((inside + 0.4f * -9.8f * 0.02f) * 2, thrown.GetComponent<Rigidbody>().velocity.y, 3);

		// rocks[4] gives a mini rock that rises at 16 to 17 with its collider off, and the
		// collider turns on within 0.55 s.
		throwers()[0].throwRock(4);
		GameObject mini = Engine.objects.Last(o => o.GetComponent<MiniRock>() != null);
		Engine.frame();
		Assert.False(mini.GetComponent<Collider>().enabled);
		Assert.InRange(mini.GetComponent<Rigidbody>().velocity.y, 16, 17);
		Engine.wait(0.55f);
		Assert.True(mini.GetComponent<Collider>().enabled);
	}
}
