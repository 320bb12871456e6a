/*
 * Plays the main camera's AudioSource when a "Car" collider enters this trigger, if it is not
 * already playing, points are non-negative, sound is on and the static gamePaused is false. It
 * stops when paused or when the level's target points are reached.
 */
using UnityEngine;

public class HornAlert : MonoBehaviour {

	AudioSource source;
	public static bool gamePaused;

	// Use this for initialization
	void Start () {

		source = Camera.main.GetComponent<AudioSource>();
	
	}
	

	void OnTriggerEnter(Collider collide)
	{
		if (collide.CompareTag ("Car") && !source.isPlaying && Variables.points >= 0 && UserPrefs.isSound && !gamePaused) {
			source.Play ();
		}
		if (gamePaused) {
			source.Stop ();
		}
		if (Variables.points >= Constants.LevelTargetPoints [UserPrefs.currentLevel]) {
			source.Stop ();
		}
	}
}
