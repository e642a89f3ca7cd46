// EZ GUI replacement: a small working replacement for the three EZ GUI controls that the scripts use
// (a text label, a slider with its knob, a toggle button with named states); not EZ GUI's code.
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public string Text = string.Empty;
}

public class UISlider : MonoBehaviour {
	public GameObject knob;
	public float length = 1;
	float value;

	// Kept within 0..1; the knob moves along the bar with it.
	public float Value {
		get { return value; }
		set {
			this.value = System.Math.Clamp(value, 0f, 1f);
			knob.transform.localPosition = new Vector3(this.value * length, 0, 0);
		}
	}

	public GameObject GetKnob () { return knob; }
}

public class UIStateToggleBtn : MonoBehaviour {
	public string[] states;
	int state;

	public string StateName { get { return states[state]; } }

	public void SetToggleState (string stateName) { state = System.Array.IndexOf(states, stateName); }

	// A press shows the next state.
	public void ToggleState () { state = (state + 1) % states.Length; }
}
