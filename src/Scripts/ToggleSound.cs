/*
 * Sets a sound toggle button's shown state from the audio manager's playSounds flag, and passes
 * presses on to AudioManager.toggleSound.
 */
using UnityEngine;

public class ToggleSound : MonoBehaviour {
	
	AudioManager audioManager;
	
	public void Start()
	{
		audioManager = GameObject.Find("Audio Manager").GetComponent < AudioManager >();
		// These state names must match the states defined on the UIStateToggleBtn.
		if(audioManager.playSounds)
		{
			GetComponent < UIStateToggleBtn > ().SetToggleState("Sound On");
		}else
		{
			GetComponent < UIStateToggleBtn > ().SetToggleState("Sound Off");
		}
	}
	
	public void OnEnabled()
	{
		if(audioManager.playSounds)
		{
			GetComponent < UIStateToggleBtn > ().SetToggleState("Sound On");
		}else
		{
			GetComponent < UIStateToggleBtn > ().SetToggleState("Sound Off");
		}
	}
	
	public void toggleSound()
	{
		audioManager.toggleSound();
	}
}
