/*
 * At Start, writes each scoreboard row into the labels: name and time on two lines, and the score
 * separately. scores must be at least as long as nameTime.
 */
using UnityEngine;

public class MainMenuScores : MonoBehaviour {
	
	public ScoreManager scoreManager;
	public SpriteText[] nameTime;
	public SpriteText[] scores;

	// Use this for initialization
	public void Start () {
		string[] member;
		for(int i = 0; i < nameTime.Length; i++)
		{
			member = scoreManager.getPlayerInfoStringArray(i);
			nameTime[i].Text = member[1] + "\n" + member[2];
			scores[i].Text = member[0];
		}
	}
}
