/*
 * Loads the Main Menu scene as soon as its object starts.
 */
using UnityEngine;

public class LoadMainMenu : MonoBehaviour {
	
	void Start () {
		Application.LoadLevel("Main Menu");
	}
}
