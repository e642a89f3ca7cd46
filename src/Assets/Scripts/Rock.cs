/*
 * Drives one thrown rock. On Start it is pushed toward the world origin with a random force and
 * plays its creation sound, and each physics step adds an impulse against the thrower's up axis
 * scaled by a mutable gravity. initialize must follow instantiation to supply the score target and
 * thrower transform. Slicing scores and destroys the rock; leaving the play area clears a
 * ScoreManager flag for gold, clay or charged rocks and destroys it.
 */
using UnityEngine;

public class Rock : Pausable {
	public GameObject emitter;
	public float minForce;
	public float maxForce;
	public float minRotation;
	public float maxRotation;
	public int scoreValue;
	public string rockType;
	public Vector2 slowFrequencyRange;
	public Vector2 mediumFrequencyRange;
	public Vector2 fastFrequencyRange;

	private Vector3 velocity;
	private Vector3 angularVelocity;
	protected ScoreManager scoreManager;
	protected Score scoreScript;
	protected Transform rockThrowerTransform;
	protected float gravity = -9.8f;
	
	public void Start () {
		rigidbody.AddForce(-transform.position * (Random.Range(minForce, maxForce)));
		scoreManager = GameObject.Find("Score Manager").GetComponent<ScoreManager>();
		GameObject.Find("Audio Manager").GetComponent<AudioManager>().playRockCreateSound(rockType);
	}

	public void FixedUpdate() {
		// Time.deltaTime inside FixedUpdate is the fixed step, so each step adds gravity times
		// that step as an impulse; gravity is the field the clay triggers change.
		rigidbody.AddForce(rockThrowerTransform.up * gravity * Time.deltaTime, ForceMode.Impulse);
	}

	public void initialize (Score scoreScript, Transform rockThrowerTransform) {
		this.scoreScript = scoreScript;
		this.rockThrowerTransform = rockThrowerTransform;
		rigidbody.AddRelativeTorque(Random.Range(minRotation, maxRotation), Random.Range(minRotation, maxRotation), Random.Range(minRotation, maxRotation));
	}

	public virtual void slice (int multiplier) {
		scoreScript.increaseScore(scoreValue * multiplier);
		Instantiate(emitter, transform.position, Quaternion.identity);
		collider.enabled = false;
		renderer.enabled = false;
		GameObject.Find("Audio Manager").GetComponent<AudioManager>().playRockCrushSound(rockType);
		Destroy(gameObject);
	}

	public override void pause () {
		Debug.Log("Pause Rock");
		velocity = rigidbody.velocity;
		angularVelocity = rigidbody.angularVelocity;
		rigidbody.isKinematic = true;
	}

	public override void unpause () {
		Debug.Log("Unpause Rock");
		rigidbody.isKinematic = false;
		rigidbody.velocity = velocity;
		rigidbody.angularVelocity = angularVelocity;
	}

	public Vector2 getThrowFrequency (int throwRate) {
		switch(throwRate) {
		case 0:
			return slowFrequencyRange;
		case 1:
			return mediumFrequencyRange;
		case 2:
			return fastFrequencyRange;
		default:
			// With (-1, -1), no roll from 0 to 99 lies in this rock's range in
			// RockThrower.getRockType, since the upper bound -1 is below every roll.
			return new Vector2(-1, -1);
		}
	}

	public string getRockType () { return rockType; }

	public void OnTriggerExit(Collider collider){
		if(collider.CompareTag("Play Area")) {
			switch(rockType) {
			case "Gold Rock":
				scoreManager.setFortyNiner(false);
				break;
			case "Clay Chunk":
				scoreManager.setAllStuckTogether(false);
				break;
			case "Charged Rock":
				scoreManager.setChargedUp(false);
				break;
			}
			Destroy(gameObject);
		}if(collider.CompareTag("Clay")) {
			// Entry multiplies speed and gravity by 0.4 and exit doubles them, so one pass through
			// clay leaves 0.8 of the earlier values: gravity -9.8 becomes -3.92, then -7.84.
			rigidbody.velocity *= 2;
			gravity *= 2;
		}
	}

	public void OnTriggerEnter(Collider collider) {
		if(collider.CompareTag("Clay")) {
			rigidbody.velocity *= 0.4f;
			gravity *= 0.4f;
		}
	}
}
