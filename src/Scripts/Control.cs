/*
 * Turns touches into rock slices. Each frame a ray from the first touch finds a rock, rockHit
 * applies that rock type's effect, and the rock is sliced with a value that grows with the slices
 * in the current swipe window and with the gold and efficiency multipliers. Swipes are scored as
 * groups every swipeTime seconds and again when the touch ends, which feeds the efficiency bar and
 * the score particles. Coroutines set millStopped and goldMultiplier, which Update reads, and
 * EfficiencyBar pushes efficiencyMultiplier in every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Control : Pausable {
	public LayerMask layer;
	public Transform fingerTrailTransform;
	
	public float slowMoLength;
	public float millStopLength;
	public Background background;
	public EfficiencyBar efficiencyBar;
	public BackgroundEffects backgroundEffects;
	
	public ParticleSystem [] scoreValueParticles;
	public ParticleSystem [] specialRockParticles;
	public Vector3 specialParticleOffset;
	
	public Camera mainCamera;
	public float swipeTime = 1.0f;
	
	public float particleZPosition;
	
	/// <summary>
	/// Seconds, measured from the first rock of a streak rather than from the latest one.
	/// </summary>
	public float rockStreakDuration = 100.0f;
	public ScoreManager scoreManager;

	
	/// <summary>
	/// Read through isGoldRockEnabled, and true while a gold rock's multiplier runs.
	/// </summary>
	bool goldRockEnabled = false;
	RaycastHit hit;
	/// <summary>
	/// While true, Update ignores touches, and stopMill holds it for millStopLength seconds.
	/// </summary>
	bool millStopped = false;
	bool paused = false;
	
	bool isSwiping = false;
	int slicesDuringSwipe = 0;
	int goldMultiplier = 0;
	string currentRockType;
	float swipeTimer;
	
	float rockStreakStartTime;
	int rockStreak = 0;
	string previousRockType = string.Empty;
	
	GameObject backgroundObject;
	
	int efficiencyMultiplier = 0;
	
	
	void Start () {
		backgroundObject = GameObject.Find("Background");
		scoreManager = GameObject.Find("Score Manager").GetComponent < ScoreManager > ();
	}
	
	// Update is called once per frame
	public void Update () {
		if (!paused && !millStopped) {
			if(Input.touchCount > 0) {
				Vector3 wp = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				if(isSwiping)
				{	
					// A long swipe is split into windows. When the timer runs out, the slices
					// counted so far are scored as one group and counting restarts from zero.
					swipeTimer -= Time.deltaTime;
					if(swipeTimer <= 0.0f)
					{
						Debug.Log("Swipe Timer Up");
						if(slicesDuringSwipe > 1)
						{
							Debug.Log("Slices: " + slicesDuringSwipe);
							// The index is clamped to the last particle. With five particles, 3
							// slices pick index 2 and 9 slices pick index 4.
							emitParticle(scoreValueParticles[Mathf.Min(slicesDuringSwipe - 1, scoreValueParticles.Length - 1)], new Vector3(wp.x, wp.y, particleZPosition));
							if(slicesDuringSwipe > 2)
							{
								efficiencyBar.changePercentage(slicesDuringSwipe * 2.5f);
							}
						}
						slicesDuringSwipe = 0;
						swipeTimer = swipeTime;
					}
				}
				// This comes after the timer check, so a new touch always starts with a full
				// window and zero slices.
				if(Input.touches[0].phase == TouchPhase.Began) {
					Debug.Log("Swipe begin");
					isSwiping = true;
					slicesDuringSwipe = 0;
					swipeTimer = swipeTime;
				}
				
				// The ray is cast on every frame the touch is held, not only when the finger
				// moves.
				if(Physics.Raycast(Camera.mainCamera.ScreenPointToRay(Input.touches[0].position), out hit, Mathf.Infinity, layer)) {
					currentRockType = hit.collider.gameObject.GetComponent<Rock>().getRockType();
					if(rockHit(currentRockType, hit.collider.transform.position)) {
						slicesDuringSwipe++;
						// Example: the third slice with goldMultiplier 5 and efficiencyMultiplier
						// 10 gives 3 * 15 = 45. With both at zero, the Max keeps it at 3 * 1 = 3.
						hit.collider.gameObject.GetComponent<Rock>().slice(slicesDuringSwipe * Mathf.Max((goldMultiplier + efficiencyMultiplier), 1));
						// The third slice adds 3.6 here, which EfficiencyBar turns into 0.036 of
						// the slider.
						efficiencyBar.changePercentage(slicesDuringSwipe * 1.2f);
					} else {
						// Rejected types, such as a metal shard or an unknown type, are still
						// sliced, with value 0, and don't raise the swipe count.
						hit.collider.gameObject.GetComponent<Rock>().slice(0);
					}
					
				}
				
				if(Input.touches[0].phase == TouchPhase.Ended) {
					Debug.Log("Swipe end");
					// A single slice gets no group particle on release; groups of two or more do.
					if(slicesDuringSwipe > 1 && isSwiping) {
						Debug.Log("Slices: " + slicesDuringSwipe);
						emitParticle(scoreValueParticles[Mathf.Min(slicesDuringSwipe - 1, scoreValueParticles.Length - 1)], new Vector3(wp.x, wp.y, particleZPosition));
						if(slicesDuringSwipe > 2) {
							efficiencyBar.changePercentage(slicesDuringSwipe * 2.5f);
						}
						
					}
					isSwiping = false;
				}
				
				// The trail keeps its own z, so only its screen position follows the finger.
				fingerTrailTransform.position = new Vector3(wp.x, wp.y, fingerTrailTransform.position.z);
			}
		}
	}
	
	public bool isGoldRockEnabled() {
		return goldRockEnabled;
	}
	
	void emitParticle(ParticleSystem particle, Vector3 pos)
	{
		particle.transform.position = pos;
		efficiencyBar.emitParticle(pos);
		particle.Emit(1);
	}
	
	/// <summary>
	/// Returns whether the hit counts toward the swipe. The streak is updated first, for every type
	/// including metal shards.
	/// </summary>
	bool rockHit(string rockType, Vector3 pos) {
		checkRockStreak(rockType);
		
		// Any type other than these three, unknown ones included, calls setMissinOut(false).
		if(rockType != "Normal Rock" && rockType != "Metal Shard" && rockType != "Combo Rock")
			scoreManager.setMissinOut(false);
		switch(rockType) {
		case "Metal Shard":
			StartCoroutine(stopMill());
			efficiencyBar.reset();
			// specialRockParticles is indexed at 0, 3, 4, 5 and 6, so it needs at least seven
			// entries.
			emitParticle(specialRockParticles[4], new Vector3(0.0f, mainCamera.ScreenToWorldPoint(new Vector3(0.0f, Screen.height / 4.0f, 0.0f)).y, particleZPosition));
			Debug.Log("Metal Shard");
			backgroundObject.SendMessage("metalFX", 3.5f, SendMessageOptions.DontRequireReceiver);
			return false;
		case "Gold Rock":
			StartCoroutine(startGoldMultiplier(5, 8));
			Debug.Log("Gold Rock");
			backgroundObject.SendMessage("goldFX", 8.0f, SendMessageOptions.DontRequireReceiver);
			Instantiate(specialRockParticles[6]);
			emitParticle(specialRockParticles[3], new Vector3(0.0f, 0.0f, particleZPosition));
			return true;
		case "Charged Rock":
			foreach(GameObject rockThrower in GameObject.FindGameObjectsWithTag("Rock Thrower")) {
				// These coroutines belong to this component, so they stop if this component's
				// object is disabled or destroyed.
				StartCoroutine(rockThrower.transform.FindChild("Rock Thrower").GetComponent < RockThrower > ().throwRateMultiplier(1.5f, 8));
			}
			Debug.Log("Charged Rock");
			backgroundObject.SendMessage("chargedFX", 8.8f, SendMessageOptions.DontRequireReceiver);
			emitParticle(specialRockParticles[0], new Vector3(0.0f, 0.0f, particleZPosition));
			Instantiate(specialRockParticles[5]);
			return true;
		case "Clay Chunk":
			Debug.Log("Clay Chunk");
			return true;
		case "Combo Rock":
			Debug.Log("Combo Rock");
			return true;
		case "Normal Rock":
			Debug.Log("Normal Rock");
			return true;
		}
		// Unlisted types end here and don't count as a slice.
		return false;
	}
	
	void checkRockStreak(string rockType)
	{
		// With rockStreakDuration 100, five same-type hits that all land within 100 s of the first
		// one call achievedFiveRockCollection on the fifth hit.
		if(rockType == previousRockType && Time.time - rockStreakStartTime <= rockStreakDuration)
		{
			rockStreak++;
			if(rockStreak == 5)
			{
				scoreManager.achievedFiveRockCollection();
			}
			if(rockStreak == 10)
			{
				scoreManager.achievedTenRockCollection();
			}
		}else
		{
			// A different type or an expired window starts a new streak of one with this type.
			rockStreak = 1;
			rockStreakStartTime = Time.time;
			previousRockType = rockType;
		}
	}
	
	IEnumerator startGoldMultiplier(int multiplier, float duration) {
		goldRockEnabled = true;
		// The change is additive, so overlapping gold rocks stack: two within 8 s give 10 until
		// the first one expires, then 5.
		goldMultiplier = goldMultiplier + multiplier;
		yield return new WaitForSeconds(duration);
		goldMultiplier = goldMultiplier - multiplier;
		goldRockEnabled = false;
	}
	
	/// <summary>
	/// EfficiencyBar.Update calls this every frame with 0, 5, 10, 15 or 20.
	/// </summary>
	public void setEfficiencyMultiplier(int multiplier) {
		efficiencyMultiplier = multiplier;
	}
	
	IEnumerator stopMill() {
		Debug.Log("Mill Stopped");
		millStopped = true;
		background.BroadcastMessage("stopSpinning");
		yield return new WaitForSeconds(millStopLength);
		millStopped = false;
		background.BroadcastMessage("startSpinning");
	}
	
	//used for pausing or unpausing the game
	override public void pause() {
		paused = true;
	}
	
	override public void unpause() {
		paused = false;
	}
}
