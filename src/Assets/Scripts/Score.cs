/*
 * Accumulates the player's score, updates its label on every change, and plays the high-score
 * sound once, the first time a positive score beats the top stored score.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public int score = 0;
	public SpriteText scoreText;

	private ScoreManager scoreManager;
	private AudioManager audioManager;
	private bool highScoreAchieved = false;

	public void Start() {
		scoreManager = GameObject.Find("Score Manager").GetComponent<ScoreManager>();
		audioManager = GameObject.Find("Audio Manager").GetComponent<AudioManager>();
	}

	public void increaseScore (int amount) {
		score += amount;
		scoreText.Text = string.Empty + score;
		if(score > 0 && scoreManager.checkForHighScore(score) && !highScoreAchieved){
			audioManager.playHighScoreSound();
			highScoreAchieved = true;
		}
	}
}
