using UnityEngine;

public class WheelRotate : MonoBehaviour {

	Rigidbody rig;
	CarMove move;

	// Use this for initialization
	void Start () {
		rig = GetComponentInParent<Rigidbody> ();

		// Only in scene index 2 do wheels stop with the car. Elsewhere they always spin.
		if (Application.loadedLevel == 2) {
			move = GetComponentInParent<CarMove> ();
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (move) {
			if (!move.StopCar) {
				// 100 degrees per frame, so spin speed follows frame rate.
				transform.Rotate (100, 0, 0);
			}
		} 
		else
		{
			transform.Rotate(100,0,0);
		}
	}
}
