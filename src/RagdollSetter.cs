/*
 * Turns an animated character into a physics ragdoll. Start makes every child rigidbody kinematic
 * so the animator drives the pose. Kill runs once: it disables the child colliders, updates the
 * HUD prey count and removes the root Rigidbody. ActivateRagdoll then stops the animator, swaps
 * the visible objects, frees the rigidbodies and throws the pelvis away from the player.
 */
using UnityEngine;

public class RagdollSetter : MonoBehaviour {

	Animator anim;
	bool isRagdollActivated;
	[SerializeField]
	GameObject[] nonRagdollObjects;
	[SerializeField]
	GameObject ragdollObject;

	[SerializeField]
	Rigidbody pelvisRagdoll;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator> ();
		ToggleRagdoll (true);
		
	}
	public void Kill()
	{
		// A second Kill does nothing, so the prey count is updated only once per character.
		if (isRagdollActivated) {
			return;
		}
		Collider[] childColliders = this.GetComponentsInChildren<Collider> ();
		for (int i = 0; i < childColliders.Length; i++) {
			childColliders [i].enabled = false;
		}
		SingletonForScripts<References>.Instance._eventHandlerHUD.setPreyCount ();
		if (GetComponent<Rigidbody> ()) {
			Destroy (GetComponent<Rigidbody> ());
		}

		isRagdollActivated = true;

		ActivateRagdoll ();
	}

	void ActivateRagdoll()
	{
		Transform player = GameObject.FindWithTag ("Player").transform;

		anim.enabled = false;
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		ragdollObject.SetActive (true);
		for (int i = 0; i < nonRagdollObjects.Length; i++) {
			nonRagdollObjects [i].SetActive (false);
		}

		ToggleRagdoll (false);
		// Integer Random.Range excludes its maximum: the impulse is 40 to 49 upward plus 200 to
		// 299 along the player's forward axis.
		pelvisRagdoll.AddForce (Vector3.up * Random.Range(40,50) + (player.forward * Random.Range(200, 300)), ForceMode.Impulse);

	}

	Vector3 RandomizeThrow()
	{
		// Returns 0 or 1, choosing left or right with equal chance; the magnitude is then a float
		// from 50 to 400.
		int direction = Random.Range (0, 2);
		Vector3 impulseForce = Vector3.zero;
		if (direction.Equals (0)) {
			impulseForce = Vector3.left;
		} else {
			impulseForce = Vector3.right;
		}
		impulseForce = impulseForce * Random.Range (50f, 400f);
		return impulseForce;
	}

	void ToggleRagdoll(bool toggle)
	{
		Rigidbody[] rbs = this.GetComponentsInChildren <Rigidbody> ();
		for (int i = 0; i < rbs.Length; i++) {
			rbs [i].isKinematic = toggle;
		}
	}

	void IgnoreCollisions()
	{
		Collider[] ragdollCols = ragdollObject.GetComponentsInChildren<Collider> ();
		Collider playerCol = GameObject.FindWithTag ("Player").GetComponent<Collider>();
		Collider[] cols = GetComponents<Collider> ();
		Collider regularCol = null;
		for (int i = 0; i < cols.Length; i++) {
			// If several non-trigger colliders exist, the last one found is used.
			if (!cols [i].isTrigger) {
				regularCol = cols [i];
			}
		}
		// Each ragdoll collider is set to ignore both the player and this object's own solid
		// collider.
		for (int i = 0; i < ragdollCols.Length; i++) {
			Physics.IgnoreCollision (ragdollCols [i].GetComponent<Collider> (), playerCol);
			Physics.IgnoreCollision (ragdollCols [i].GetComponent<Collider> (), regularCol);
		}
	}

}
