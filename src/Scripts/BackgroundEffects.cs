/*
 * Shows one of three effect objects for a given number of seconds: each public method starts a
 * coroutine that activates the object with its children, waits, then deactivates it.
 */
using UnityEngine;
using System.Collections;

public class BackgroundEffects : MonoBehaviour {
	public GameObject metalEffect;
	public GameObject goldEffect;
	public GameObject chargedEffect;

	public void metalFX (float duration) {
		StartCoroutine(showEffect(metalEffect, duration));
	}

	public void goldFX (float duration) {
		StartCoroutine(showEffect(goldEffect, duration));
	}

	public void chargedFX (float duration) {
		StartCoroutine(showEffect(chargedEffect, duration));
	}

	IEnumerator showEffect (GameObject effect, float duration) {
		effect.SetActiveRecursively(true);
		yield return new WaitForSeconds(duration);
		effect.SetActiveRecursively(false);
	}
}
