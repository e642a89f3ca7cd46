using UnityEngine;
using System.Collections;

public class FadeCamera : MonoBehaviour {
	public Material black; //this is the black texture material
	public GameObject gameOverMenu;
	
	/// <summary>
	/// Each half takes about one second, since alpha moves by deltaTime. The game over menu appears
	/// at full black.
	/// </summary>
	public IEnumerator fadeToFromBlack() { //fade the screen to black and back
		float alpha = 0.0f;
		while(alpha < 1.0f) {
			alpha += Time.deltaTime;
			black.color = new Color(black.color.r, black.color.g, black.color.b, alpha);
			yield return new WaitForEndOfFrame();
		}
		gameOverMenu.SetActiveRecursively(true);
		while(alpha > 0.0f) {
			alpha -= Time.deltaTime;
			black.color = new Color(black.color.r, black.color.g, black.color.b, alpha);
			yield return new WaitForEndOfFrame();
		}
	}
}
