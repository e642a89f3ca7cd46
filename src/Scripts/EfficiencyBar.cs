/*
 * Keeps an efficiency level as a slider value from 0 to 1. Control raises it through
 * changePercentage and clears it through reset. Each frame Update maps the level to a slice
 * multiplier of 0, 5, 10, 15 or 20 that it pushes into Control. Update also adds time to counters
 * for the 25, 50 and 75 percent tiers, which unlock score bonuses. emitParticle shows the current
 * tier's particle next to a scored group.
 */
using UnityEngine;

public class EfficiencyBar : MonoBehaviour {
	
	public SpriteText percentage;
	public UISlider efficiencyBarSlider;
	public Control controlScript;
	public ParticleSystem [] multiplierParticles;
	
	float fiftyPercentTime;
	float seventyFivePercentTime;
	float twentyFivePercentTime;
	
	ScoreManager scoreManager;
	
	AudioManager audioManager;
	float previousEfficiency;
	
	void Start () {
		// Parenting the label to the knob makes the percentage text move with the knob.
		percentage.transform.parent = efficiencyBarSlider.GetKnob().transform;
		percentage.transform.localPosition = new Vector3(0.5f, percentage.transform.localPosition.y, percentage.transform.localPosition.z);
		percentage.Text = efficiencyBarSlider.Value + "%";
		scoreManager = GameObject.Find("Score Manager").GetComponent < ScoreManager > ();
		audioManager = GameObject.Find("Audio Manager").GetComponent < AudioManager >();
	}
	
	public void emitParticle(Vector3 position)
	{
		// Nothing is emitted below 0.25. Four tiers are used, so multiplierParticles needs four
		// entries.
		if(efficiencyBarSlider.Value == 1.0f)
		{
			multiplierParticles[3].transform.position = position + new Vector3(3.0f,0.0f,0.0f);
			multiplierParticles[3].Emit(1);
		}else if(efficiencyBarSlider.Value >= 0.75f)
		{
			multiplierParticles[2].transform.position = position + new Vector3(3.0f,0.0f,0.0f);
			multiplierParticles[2].Emit(1);
		}else if(efficiencyBarSlider.Value >= 0.5f)
		{
			multiplierParticles[1].transform.position = position + new Vector3(3.0f,0.0f,0.0f);
			multiplierParticles[1].Emit(1);
		}else if(efficiencyBarSlider.Value >= 0.25f)
		{
			multiplierParticles[0].transform.position = position + new Vector3(3.0f,0.0f,0.0f);
			multiplierParticles[0].Emit(1);
		}
	}
	
	/// <summary>
	/// The time counters add up across the scene, since reset clears only the slider. Time already
	/// spent at a tier still counts toward its bonus.
	/// </summary>
	public void Update () {
		if(efficiencyBarSlider.Value == 1.0f) {
			controlScript.setEfficiencyMultiplier(20);
			seventyFivePercentTime += Time.deltaTime;
			fiftyPercentTime += Time.deltaTime;
			twentyFivePercentTime += Time.deltaTime;
		} else if(efficiencyBarSlider.Value >= 0.75f) {
			controlScript.setEfficiencyMultiplier(15);
			seventyFivePercentTime += Time.deltaTime;
			fiftyPercentTime += Time.deltaTime;
			twentyFivePercentTime += Time.deltaTime;
		} else if(efficiencyBarSlider.Value >= 0.5f) {
			controlScript.setEfficiencyMultiplier(10);
			fiftyPercentTime += Time.deltaTime;
			twentyFivePercentTime += Time.deltaTime;
		} else if(efficiencyBarSlider.Value >= 0.25f) {
			controlScript.setEfficiencyMultiplier(5);
			twentyFivePercentTime += Time.deltaTime;
		} else {
			controlScript.setEfficiencyMultiplier(0);
		}
		
		// Once a threshold is reached, its setter runs again every frame. For example, 25 s at 50
		// percent or more, in any number of stretches, sets the workin hard bonus.
		if(fiftyPercentTime >= 25.0f)
		{
			scoreManager.setWorkinHardBonus(true);
		}
		
		if(twentyFivePercentTime >= 15.0f)
		{
			scoreManager.setHardlyWorkinBonus(true);
		}
		
		if(seventyFivePercentTime >= 40.0f)
		{
			scoreManager.setWorkinOvertimeBonus(true);
		}
		
		
	}
	
	public void changePercentage(float val) {
		// val is in percent points, so 3.6 adds 0.036.
		efficiencyBarSlider.Value += val/100.0f;
		// The sound plays only when a tier boundary is crossed upward. For example, 0.24 plus
		// 0.036 gives 0.276, which crosses 0.25.
		if((previousEfficiency < 0.25f && efficiencyBarSlider.Value >= 0.25f)||
			(previousEfficiency < 0.5f && efficiencyBarSlider.Value >= 0.5f)||
			(previousEfficiency < 0.75f && efficiencyBarSlider.Value >= 0.75f) ||
			(previousEfficiency < 1.0f && efficiencyBarSlider.Value == 1.0f))
		{
			audioManager.playEfficiencyBonusSound();
		}
		previousEfficiency = efficiencyBarSlider.Value;
		// A value of 0.276 displays as 28%.
		percentage.Text = Mathf.RoundToInt(efficiencyBarSlider.Value * 100.0f) + "%";
	}
	
	public void reset() {
		efficiencyBarSlider.Value = 0.0f;
		percentage.Text = "0%";
	}
}
