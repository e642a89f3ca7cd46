/*
 * Handles the pause menu buttons. unpauseGame broadcasts unpause to objects tagged Pausable and
 * swaps the menu back for the pause button. The other buttons toggle sound, reload the current
 * scene or load the main menu scene.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	public GameObject pauseButton;
	public GameObject pauseMenu;
	public string mainMenuSceneName;
	
	AudioManager audioManager;
	
	public void Start()
	{
		audioManager = GameObject.Find("Audio Manager").GetComponent < AudioManager > ();
	}
	
	public void unpauseGame() {
		Debug.Log("Continue");
		audioManager.playButtonClick();
		GameObject [] pausables = GameObject.FindGameObjectsWithTag("Pausable");
		foreach(GameObject pausable in pausables) {
			pausable.BroadcastMessage("unpause");
		}
		
		pauseButton.active = true;
		pauseMenu.SetActiveRecursively(false);
	}
	
	public void toggleSound()
	{
	// Looks up the audio manager again instead of using the cached field.
	GameObject.Find("Audio Manager").GetComponent < AudioManager >().toggleSound();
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
