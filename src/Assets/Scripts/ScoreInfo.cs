/*
 * Keeps the top three scores as PlayerInfo records in PlayerPrefs under the keys First, Second and
 * Third, with Name and Time suffixes for the other fields, and falls back to built-in entries when
 * a key is missing. addNewPlayer inserts a score into the ranked slots and saves at once; quitting
 * saves again.
 */
using UnityEngine;
using System;

public class PlayerInfo {
	public int score;
	public string name = "None";
	public DateTime time = new DateTime();

	public PlayerInfo () {
		time = System.DateTime.Now;
	}

	public PlayerInfo (int score, string name, DateTime time) {
		this.score = score;
		this.name = name;
		this.time = time;
	}

	override public string ToString () {
		return "Score: " + score + " " + name + " Time: " + time.ToString();
	}

	public string[] getStringArray () {
		string[] s = new string[3];
		s[0] = string.Empty + score;
		s[1] = name;
		s[2] = time.ToShortDateString();
		return s;
	}
}

public class ScoreInfo : MonoBehaviour {
	public PlayerInfo[] playerInfo = new PlayerInfo[3];

	public void initialize () {
		playerInfo = getInfo();
	}

	public PlayerInfo[] getInfo () {
		playerInfo[0] = getIndividualInfo("First");
		playerInfo[1] = getIndividualInfo("Second");
		playerInfo[2] = getIndividualInfo("Third");
		return playerInfo;
	}

	public int[] getScores () {
		int[] scores = new int[3];
		for(int i = 0; i < playerInfo.Length; i++){
			scores[i] = playerInfo[i].score;
		}
		return scores;
	}

	public PlayerInfo getIndividualInfo (string position) {
		int s;
		string n;
		DateTime t = new DateTime();

		if(PlayerPrefs.HasKey(position)) {
			s = PlayerPrefs.GetInt(position);
			n = PlayerPrefs.GetString(position + "Name");
			// Without a Time key, t stays the default DateTime; times are saved as short date
			// strings, so only the date survives a save and reload.
			if(PlayerPrefs.HasKey(position + "Time")){
				t = DateTime.Parse(PlayerPrefs.GetString(position + "Time"));
			}
			return new PlayerInfo(s, n, t);
		}else {			
			switch(position){
			case "First":
				return new PlayerInfo(120, "Player 1", new DateTime(1985, 09, 14));
			case "Second":
				return new PlayerInfo(76, "Player 2", new DateTime(1971, 01, 5));
			case "Third":
				return new PlayerInfo(23, "Player 3", new DateTime(2008, 12, 15));
			}
		}
		// Reached only for a position other than the three known names.
		return new PlayerInfo();
	}

	public void setPlayerInfo(PlayerInfo[] playerInfo) {
		savePlayerInfo("First", playerInfo[0]);
		savePlayerInfo("Second", playerInfo[1]);
		savePlayerInfo("Third", playerInfo[2]);
	}

	public void OnApplicationQuit () {
		setPlayerInfo(playerInfo);
	}

	private void savePlayerInfo (string position, PlayerInfo info) {
		PlayerPrefs.SetInt(position, info.score);
		PlayerPrefs.SetString(position + "Name", info.name);
		PlayerPrefs.SetString(position + "Time", info.time.ToShortDateString());
	}

	public void addNewPlayer(PlayerInfo player){
		// A new score must be strictly higher to take a slot, so a tie goes below the existing
		// entry and a score not above the third is dropped; with 120, 76 and 23, a score of 80
		// gives 120, 80 and 76.
		if(player.score > playerInfo[0].score) {
			playerInfo[2] = playerInfo[1];
			playerInfo[1] = playerInfo[0];
			playerInfo[0] = player;
		}else if(player.score > playerInfo[1].score) {
			playerInfo[2] = playerInfo[1];
			playerInfo[1] = player;
		}else if(player.score > playerInfo[2].score) {
			playerInfo[2] = player;
		}
		setPlayerInfo(playerInfo);
	}

	public void updatePlayerName(int score, string name) {
		// Matches by score, so when two slots hold the same score the higher slot is renamed.
		if(score == playerInfo[0].score) {
			playerInfo[0].name = name;
		}else if(score == playerInfo[1].score) {
			playerInfo[1].name = name;
		}else if (score == playerInfo[2].score) {
			playerInfo[2].name = name;
		}
	}
}
