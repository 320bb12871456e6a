using UnityEngine;

/// <summary>
/// Empty behaviour. Attaching it adds no work in Start or Update.
/// </summary>
public class LionMoveTemp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
