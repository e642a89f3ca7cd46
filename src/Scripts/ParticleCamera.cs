/*
 * Matches this camera's orthographic size to the main camera's at Start.
 */
using UnityEngine;

public class ParticleCamera : MonoBehaviour {
	public Camera mainCamera;
	
	void Start () {
		camera.orthographicSize = mainCamera.orthographicSize;
	}
	
}
