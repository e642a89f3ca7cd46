/*
 * Small rock that gets an upward impulse and a random sideways impulse of -15 to 15 when created.
 * Its collider stays off for colliderPauseTime seconds. On each physics step it is pushed by the
 * inherited gravity value.
 */
using UnityEngine;
using System.Collections;

public class MiniRock : Rock {
	
	public float upForce;
	public float colliderPauseTime;
	
	
	// Use this for initialization
	public void Start () {
		scoreManager = GameObject.Find("Score Manager").GetComponent < ScoreManager > ();
		rigidbody.AddForce((upForce * Vector3.up) + (Random.Range(-15.0f, 15.0f)*Vector3.right), ForceMode.Impulse);
		StartCoroutine(pauseCollider());
	}
	
	public void FixedUpdate () {
		rigidbody.AddForce(Vector3.up * gravity*Time.deltaTime, ForceMode.Impulse);
	}
	
	IEnumerator pauseCollider() {
		collider.enabled = false;
		yield return new WaitForSeconds(colliderPauseTime);
		collider.enabled = true;
	}
	
}
