/*
 * Destroys its object once the assigned particle system is no longer alive.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour {

	public ParticleSystem particleSystem;

	void Update()
	{
		if(!particleSystem.IsAlive())
		{
			Destroy(gameObject);
		}
			
	}
}
