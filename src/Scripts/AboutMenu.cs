/*
 * Handles the About screen's buttons. launchWebsite opens the configured website URL, and
 * returnToMainMenu plays the AboutToMain animation. Both first play a click sound through the
 * Audio Manager that Start finds.
 */
using UnityEngine;

public class AboutMenu : MonoBehaviour {
	public string website;
	public GameObject mainMenu;
	public GameObject aboutMenu;
	public Animation menuAnimations;
	
	AudioManager audioManager;
	
	public void Start()
	{
		audioManager = GameObject.Find("Audio Manager").GetComponent < AudioManager > ();
	}
	
	public void launchWebsite() {
		audioManager.playButtonClick();
		Application.OpenURL(website);
	}
	
	public void showInfo() {
		Debug.Log("Show Info");
	}
	
	public void showRules() {
		Debug.Log("Show Rules");
	}
	
	public void returnToMainMenu() {
		audioManager.playButtonClickAndSlide();
		menuAnimations.Play("AboutToMain");
	}
}
