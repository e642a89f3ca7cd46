/*
 * Tracks achievement flags for a run and fronts the high-score table held in a ScoreInfo. Start
 * loads the table, keeps this object across scene loads and loads the Main Menu scene, so this
 * must run in a start-up scene. Some flags start true and are cleared when a gold, clay or charged
 * rock is missed, while others start false and are set by callers. addAchievmentBonus totals the
 * points for set flags.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
	private bool fortyNiner = true, chargedUp = true, allStuckTogether = true, missinOut = true;
	private bool fiveRockCollection, tenRockCollection;
	private bool hardlyWorkin, workinHard, workinOvertime;

	private ScoreInfo scoreInfo = new ScoreInfo();
	

	public void Start() {
		scoreInfo.initialize();
		GameObject.DontDestroyOnLoad(this);
		Application.LoadLevel("Main Menu");
	}
	
	/// <summary>
	/// Each set flag adds a fixed amount; if only the four flags that start true remain set, the
	/// bonus is 100 + 200 + 300 + 600 = 1200.
	/// </summary>
	public int addAchievmentBonus () {
		int amount = 0;
		if(fiveRockCollection) {
			amount += 100;
		}if(tenRockCollection) {
			amount += 300;
		}if(fortyNiner) {
			amount += 100;
		}if(chargedUp) {
			amount += 200;
		}if(allStuckTogether) {
			amount += 300;
		}if(missinOut) {
			amount += 600;
		}if(hardlyWorkin) {
			amount += 100;
		}if(workinHard) {
			amount += 300;
		}if(workinOvertime) {
			amount += 600;
		}
		return amount;
	}

	public void setFortyNiner(bool b) {
		fortyNiner = b;
	}	

	public void setAllStuckTogether(bool b) {
		allStuckTogether = b;
	}

	public void setChargedUp(bool b) {
		chargedUp = b;
	}

	/// <summary>
	/// True only when the score is strictly above the first slot; an equal score does not count.
	/// </summary>
	public bool checkForHighScore (int score) {
		if(score > scoreInfo.playerInfo[0].score) {
			return true;
		}return false;
	}

	public void achievedFiveRockCollection () {
		fiveRockCollection = true;
	}

	public void achievedTenRockCollection () {
		tenRockCollection = true;
	}

	public bool achievedHighScorePlacement(int score) {
		// Uses the same strict test against the third slot that addNewPlayer uses to insert, so a
		// true result means the score will be placed.
		if(score > scoreInfo.playerInfo[2].score) {
			return true;
		}return false;
	}

	public void missedRock (string rockType) {
		switch(rockType) {
		case "Gold Rock":
			fortyNiner = false;
			break;
		case "Clay Chunk":
			allStuckTogether = false;
			break;
		case "Charged Rock":
			chargedUp = false;
			break;
		}
	}

	public void setMissinOut (bool b) {
		missinOut = b;
	}

	public string getPlayerInfoString (int index) {
		return scoreInfo.playerInfo[index].ToString();
	}
	
	public string[] getPlayerInfoStringArray(int index) {
		return scoreInfo.playerInfo[index].getStringArray();
	}

	public void addPlayerToScoreBoard(int score, string name) {
		Debug.Log("Add Player");
		scoreInfo.addNewPlayer(new PlayerInfo(score, name, System.DateTime.Now));
	}

	public void updateScoreBoardPlayerName(int score, string name) {
		Debug.Log("Add Player");
		scoreInfo.updatePlayerName(score, name);
	}

	public void save() {
		scoreInfo.setPlayerInfo(scoreInfo.playerInfo);
	}

	public bool getWorkinOvertimeBonus () {
		return workinOvertime;
	}

	public void setWorkinOvertimeBonus (bool b ) {
		workinOvertime = b;
	}

	public bool getWorkinHardBonus () {
		return workinHard;
	}

	public void setWorkinHardBonus (bool b) {
		workinHard = b;
	}

	public bool getMissinOutBonus () {
		return missinOut;
	}

	public bool getHardlyWorkinBonus () {
		return hardlyWorkin;
	}

	public void setHardlyWorkinBonus (bool b) {
		hardlyWorkin = b;
	}

	public bool getChargedUpBonus () {
		return chargedUp;
	}
	
	public bool getAllStuckTogetherBonus () {
		return allStuckTogether;
	}
	
	public bool getFortyNinerBonus () {
		return fortyNiner;
	}

	public bool getTenRockCollectionBonus () {
		return tenRockCollection;
	}

	public bool getFiveRockCollectionBonus () {
		return fiveRockCollection;
	}
}
