/*
 * Spawns rocks from this transform at a random sideways offset. Each wait is drawn from the slow,
 * medium or fast range chosen by throwRate and divided by rateMultiplier. The rock type comes from
 * rolling 0 to 99 against each prefab's frequency range for the current rate. While paused, the
 * last-throw time moves forward each frame so the wait resumes instead of running out.
 */
using UnityEngine;
using System.Collections;

public class RockThrower : Pausable {
	public float minSlowTime;
	public float maxSlowTime;
	public float minMediumTime;
	public float maxMediumTime;
	public float minFastTime;
	public float maxFastTime;
	public float minX;
	public float maxX;
	public GameObject[] rocks;
	public Score scoreScript;
	public Control controlScript;

	private int throwRate;
	private float timeOfLastThrow;
	private float waitTime;
	private bool paused = false;
	private float multiplierDuration;
	private float rateMultiplier = 1;
	private int rockType = 0;

	public void Start () {
		timeOfLastThrow = Time.time;
		waitTime = getThrowTime();
	}

	public void Update () {
		if(paused) {
			timeOfLastThrow += Time.deltaTime;
		}else if(Time.time >= timeOfLastThrow + (waitTime / rateMultiplier)) {
			rockType = getRockType();
			if(rateMultiplier == 1 && !controlScript.isGoldRockEnabled()) {
				throwRock(rockType);
			}else if(rockType == 2 || rockType == 5) {
				throwRock(0);
			}else {
				throwRock(rockType);
			}
		}
	}

	public void throwRock (int rockIndex) {
		timeOfLastThrow = Time.time;
		((GameObject)Instantiate(rocks[rockIndex], transform.position + (transform.right * Random.Range(minX, maxX)), Quaternion.identity)).GetComponent<Rock>().initialize(scoreScript, transform);
		waitTime = getThrowTime();
	}

	private float getThrowTime () {
		switch(throwRate) {
		case 0:
			return Random.Range(minSlowTime, maxSlowTime);
		case 1:
			return Random.Range(minMediumTime, maxMediumTime);
		case 2:
			return Random.Range(minFastTime, maxFastTime);
		default:
			return -1;
		}
	}

	private int getRockType () {
		int randomNumber = Random.Range(0, 100);
		for(int i = 0; i < rocks.Length; i++) {
			if(rocks[i].GetComponent<Rock>().getThrowFrequency(throwRate).x <= randomNumber){
				if(rocks[i].GetComponent<Rock>().getThrowFrequency(throwRate).y >= randomNumber){
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// A call during an active boost only adds to the running loop's remaining time and ends.
	/// Otherwise the multiplier is added, counted down and then removed; multiplier 1 for 5 seconds
	/// makes rateMultiplier 2, halving each wait.
	/// </summary>
	public IEnumerator throwRateMultiplier (float multiplier, float duration) {
		if(rateMultiplier != 1) {
			multiplierDuration += duration;
		}else {
			rateMultiplier += multiplier;
			multiplierDuration = duration;
			while(multiplierDuration > 0){
				multiplierDuration -= Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			rateMultiplier -= multiplier;
		}
	}

	public void speedUp() {
		throwRate += 1;
	}

	public override void pause () {
		paused = true;
	}

	public override void unpause () {
		paused = false;
	}
}
