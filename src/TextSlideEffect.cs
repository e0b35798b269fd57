/*
 * Plays the assigned animation and particle system together; both must be assigned.
 */
using UnityEngine;

public class TextSlideEffect : MonoBehaviour { 
	
	public Animation effectAnimation;
	public ParticleSystem effectparticles;
	
	public void PlayEffect()
	{
		effectAnimation.Play();
		effectparticles.Play();
	}
}
