using UnityEngine;

public class HideHud : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// FindWithTag returns only active objects, so this hides the first active "Hud" object.
	/// </summary>
	void hidehud()
	{
		GameObject.FindWithTag ("Hud").SetActive(false);
	}
}
