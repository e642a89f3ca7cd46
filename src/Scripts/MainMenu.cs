/*
 * Runs the main menu. Start fades the ambient light in. The About and Scores buttons play a sound
 * and a slide animation, and startGame fades the light out before activating the loading screen
 * object.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject aboutMenu;
	public GameObject scoresMenu;
	
	public ScoresMenu scoresMenuScript;
	
	public Animation menuAnimations;
	AudioManager audioManager;
	
	public GameObject loadingScreen;
	
	public void Start()
	{
		audioManager = GameObject.Find("Audio Manager").GetComponent < AudioManager > ();
		StartCoroutine(fadeIn());
	}
	
	IEnumerator fadeIn()
	{
		float brightness = 0.0f;
		while(brightness < 1.0f)
		{
			RenderSettings.ambientLight = new Color(brightness,brightness,brightness);
			// Adding half of each frame's time means 0 reaches 1 in about two seconds.
			brightness += Time.deltaTime/2.0f;
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator fadeOut()
	{
		float brightness = 1.0f;
		while(brightness > 0.0f)
		{
			RenderSettings.ambientLight = new Color(brightness,brightness,brightness);
			brightness -= Time.deltaTime/2.0f;
			yield return new WaitForEndOfFrame();
		}
		loadingScreen.SetActiveRecursively(true);
	}
	
	public void goToAboutMenu() {
		Debug.Log("about");
		audioManager.playButtonClickAndSlide();
		menuAnimations.Play("MainToAbout");
	}
	
	public void goToScoresMenu() {
		audioManager.playButtonClickAndSlide();
		menuAnimations.Play("MainToScores");
		// Scores are loaded while the slide animation starts.
		scoresMenuScript.loadScores();
	}
	
	public void startGame() {
		audioManager.playButtonClick();
		StartCoroutine(fadeOut());
	}
}
