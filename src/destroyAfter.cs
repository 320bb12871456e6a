using UnityEngine;

public class destroyAfter : MonoBehaviour {

	public float secondsToDestroy;

	// Use this for initialization
	void Start () {

		// Removes the object secondsToDestroy seconds after it starts. Zero removes it at the end
		// of the frame.
		Destroy(this.gameObject,secondsToDestroy);

	}

}
