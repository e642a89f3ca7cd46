/*
 * Pauses by broadcasting pause to every object tagged Pausable and to its children, then shows the
 * pause menu and hides this button.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	public GameObject pauseButton;
	public GameObject pauseMenu;
	
	public void pauseGame() {
		GameObject [] pausables = GameObject.FindGameObjectsWithTag("Pausable");
		foreach(GameObject pausable in pausables) {
			pausable.BroadcastMessage("pause");
		}
		pauseMenu.SetActiveRecursively(true);
		pauseButton.active = false;
	}
}
