using UnityEngine;
using System.Collections;

public class Background : MonoBehaviour {
	public float spinSpeed;

	bool spinning = true;

	public void Update () {
		if(spinning) {
			transform.Rotate(0, 0, spinSpeed * Time.deltaTime);
		}
	}

	public void stopSpinning () {
		spinning = false;
	}

	public void startSpinning () {
		spinning = true;
	}

	//slow the mill down until it stands still, over the last two seconds of the game
	public IEnumerator stopMill () {
		float startSpeed = spinSpeed;
		while(spinSpeed > 0) {
			spinSpeed -= startSpeed * Time.deltaTime / 2;
			yield return new WaitForEndOfFrame();
		}
		spinSpeed = 0;
	}
}
