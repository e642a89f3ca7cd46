/*
 * Hides the menu object, brightens the ambient light from black to full over about two seconds,
 * then loads the Rocks scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	public GameObject menu;
	
	void Start () {
		menu.SetActiveRecursively(false);
		StartCoroutine(fadeIn());
	}
	
	IEnumerator fadeIn()
	{
		float brightness = 0.0f;
		while(brightness < 1.0f)
		{
			RenderSettings.ambientLight = new Color(brightness,brightness,brightness);
			brightness += Time.deltaTime/2.0f;
			yield return new WaitForEndOfFrame();
		}
		Application.LoadLevel("Rocks");
	}
}
