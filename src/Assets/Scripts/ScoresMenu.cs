/*
 * Fills the score-table labels from ScoreManager, plays the slide sound and animation back to the
 * main menu, and on Start switches to the alternate booth info once the current date is later than
 * a fixed date.
 */
using UnityEngine;

public class ScoresMenu : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject scoresMenu;
	public SpriteText[] playerNames;
	public SpriteText[] scores;
	public SpriteText[] times;
	public Animation menuAnimations;
	public GameObject boothInfo;
	public GameObject boothInfoAlternate;
	public GameObject promotionDisclaimer;

	private ScoreManager scoreManager;
	private AudioManager audioManager;
	private System.DateTime alternateInfoDate = new System.DateTime(2012, 9, 27);
	
	public void Start () {
		scoreManager = GameObject.Find("Score Manager").GetComponent<ScoreManager>();
		audioManager = GameObject.Find("Audio Manager").GetComponent<AudioManager>();
		if(System.DateTime.Now.CompareTo(alternateInfoDate) > 0){
			boothInfoAlternate.active = true;
			boothInfo.active = false;
			promotionDisclaimer.active = false;
		}
	}

	public void loadScores () {
		for(int i = 0; i < scores.Length; i++){
			// Each row takes score, name and date from one string array; the name and time label
			// arrays must be at least as long as scores, and scores no longer than the three
			// ScoreInfo entries.
			scores[i].Text = scoreManager.getPlayerInfoStringArray(i)[0];
			playerNames[i].Text = scoreManager.getPlayerInfoStringArray(i)[1];
			times[i].Text = scoreManager.getPlayerInfoStringArray(i)[2];
		}
	}

	public void returnToMainMenu () {
		audioManager.playButtonClickAndSlide();
		menuAnimations.Play("ScoresToMain");
	}

	public void showTopScores () {
		Debug.Log("Top Scores");
	}

	public void showBoothInfo () {
		Debug.Log("Booth Info");
	}

}
