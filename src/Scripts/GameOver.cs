/*
 * Fills the game-over screen each time it is enabled. It shows the run's score, adds the
 * ScoreManager achievement bonus, marks which of nine bonuses were earned and lists three
 * scoreboard rows. If the total places on the scoreboard, name entry is shown. enterName then
 * reads a name from the on-screen keyboard, and saveScore writes it to the board and saves.
 * restartGame and quitGame either reload the current scene or load the main menu.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {
	public SpriteText initialScoreText;
	public SpriteText totalScoreText;
	public Score score;
	public string mainMenuSceneName;
	public SpriteText[] scoreText;
	public SpriteText[] nameText;
	public SpriteText[] timeText;
	public GameObject[] bonusActive;
	public GameObject[] bonusInactive;
	public GameObject statusGUI;
	public SpriteText nameEntryText;
	public GameObject nameEntry;
	public GameObject submitButton;
	public GameObject savedButton;
	public GameObject highScoreNotAchieved;
	
	TouchScreenKeyboard keyboard;
	/// <summary>
	/// Used as both the keyboard's starting text and its placeholder, and saved as it is if no name
	/// is typed.
	/// </summary>
	string playerName = "Player's Name";
	ScoreManager scoreManager;
	bool scoreSaved = false;
	AudioManager audioManager;
	
	public void OnEnable()
	{
		initializeGameOverMenu();
	}
	
	void initializeGameOverMenu()
	{
		audioManager = GameObject.Find("Audio Manager").GetComponent < AudioManager >();
		
		statusGUI.SetActiveRecursively(false);
		// This is appended before the bonus is added, so this label keeps the pre-bonus score and
		// totalScoreText gets the total.
		initialScoreText.Text += score.score;
		scoreManager = GameObject.Find("Score Manager").GetComponent < ScoreManager > ();
		score.score += scoreManager.addAchievmentBonus();
		totalScoreText.Text += score.score;
		
		setAchievementBonusMarks();
		
		for(int i = 0; i < 3; i++) {
				// Each row array is read as score at index 0, name at 1 and time at 2.
				nameText[i].Text = scoreManager.getPlayerInfoStringArray(i)[1];
				scoreText[i].Text = scoreManager.getPlayerInfoStringArray(i)[0];
				timeText[i].Text = scoreManager.getPlayerInfoStringArray(i)[2];
		}
		
		// The placement check uses the total, bonus included.
		if(scoreManager.achievedHighScorePlacement(score.score)) {
			nameEntry.SetActiveRecursively(true);
			highScoreNotAchieved.active = false;
			savedButton.SetActiveRecursively(false);
			
		} else {
			nameEntry.SetActiveRecursively(false);
			highScoreNotAchieved.active = true;
		}
		
		for(int i = 0; i < 3; i++) {
			nameText[i].Text = scoreManager.getPlayerInfoStringArray(i)[1];
			scoreText[i].Text = scoreManager.getPlayerInfoStringArray(i)[0];
			timeText[i].Text = scoreManager.getPlayerInfoStringArray(i)[2];
		}
	}
	
	public void enterName() {
		StartCoroutine(enterNameEnumerator());
	}
	
	public IEnumerator enterNameEnumerator() {
		Debug.Log("high score achieved");
		// The coroutine polls once per frame until the keyboard reports done, then takes its text.
		keyboard = TouchScreenKeyboard.Open(playerName, TouchScreenKeyboardType.Default, false, false, false, false, playerName);
			while(!keyboard.done)
			{
				yield return new WaitForEndOfFrame();
			}
		playerName = keyboard.text;
		nameEntryText.Text = playerName;
	}
	
	public void saveScore()
	{
		audioManager.playButtonClick();
		// The first save adds a board entry and swaps the submit button for the saved one. Later
		// saves only rename the entry matched by this score, so no second row is added.
		if(!scoreSaved)
		{
			scoreManager.addPlayerToScoreBoard(score.score, playerName);
			scoreManager.save();
			submitButton.active = false;
			savedButton.active = true;
			scoreSaved = true;
		}
		else
		{
			scoreManager.updateScoreBoardPlayerName(score.score, playerName);
			scoreManager.save();
		}
		
		// Rows are refreshed so the saved name shows.
		for(int i = 0; i < 3; i++) {
				nameText[i].Text = scoreManager.getPlayerInfoStringArray(i)[1];
				scoreText[i].Text = scoreManager.getPlayerInfoStringArray(i)[0];
				timeText[i].Text = scoreManager.getPlayerInfoStringArray(i)[2];
		}
	}
	
	/// <summary>
	/// Each of the nine slots shows either its active or its inactive object, so both arrays need
	/// nine entries. Slot order is five-rock, ten-rock, FortyNiner, AllStuckTogether, ChargedUp,
	/// HardlyWorkin, MissinOut, WorkinHard, WorkinOvertime.
	/// </summary>
	void setAchievementBonusMarks() 
	{
		if(scoreManager.getFiveRockCollectionBonus()) {
			bonusActive[0].active = true;
			bonusInactive[0].active = false;
		} else {
			bonusActive[0].active = false;
			bonusInactive[0].active = true;
		}
		
		if(scoreManager.getTenRockCollectionBonus()) {
			bonusActive[1].active = true;
			bonusInactive[1].active = false;
		} else {
			bonusActive[1].active = false;
			bonusInactive[1].active = true;
		}
		
		if(scoreManager.getFortyNinerBonus()) {
			bonusActive[2].active = true;
			bonusInactive[2].active = false;
		} else {
			bonusActive[2].active = false;
			bonusInactive[2].active = true;
		}
		
		if(scoreManager.getAllStuckTogetherBonus()) {
			bonusActive[3].active = true;
			bonusInactive[3].active = false;
		} else {
			bonusActive[3].active = false;
			bonusInactive[3].active = true;
		}
		
		if(scoreManager.getChargedUpBonus()) {
			bonusActive[4].active = true;
			bonusInactive[4].active = false;
		} else {
			bonusActive[4].active = false;
			bonusInactive[4].active = true;
		}
		
		if(scoreManager.getHardlyWorkinBonus()) {
			bonusActive[5].active = true;
			bonusInactive[5].active = false;
		} else {
			bonusActive[5].active = false;
			bonusInactive[5].active = true;
		}
		
		if(scoreManager.getMissinOutBonus()) {
			bonusActive[6].active = true;
			bonusInactive[6].active = false;
		} else {
			bonusActive[6].active = false;
			bonusInactive[6].active = true;
		}
		
		if(scoreManager.getWorkinHardBonus()) {
			bonusActive[7].active = true;
			bonusInactive[7].active = false;
		} else {
			bonusActive[7].active = false;
			bonusInactive[7].active = true;
		}
		
		if(scoreManager.getWorkinOvertimeBonus()) {
			bonusActive[8].active = true;
			bonusInactive[8].active = false;
		} else {
			bonusActive[8].active = false;
			bonusInactive[8].active = true;
		}
	}
	
	public void restartGame() {
		audioManager.playButtonClick();
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void quitGame() {
		audioManager.playButtonClick();
		Application.LoadLevel(mainMenuSceneName);
	}
}
