/*
 * Stops this particle system three seconds after Awake, using Invoke.
 */
using UnityEngine;

public class StopParticles : MonoBehaviour {

	const float stopTime = 3;
	ParticleSystem successEffect;

	void Awake()
	{
		successEffect = GetComponent<ParticleSystem> ();
		Invoke ("stopParticles", stopTime);
	}

	void stopParticles()
	{
		successEffect.Stop ();
	}


}
