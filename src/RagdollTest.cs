/*
 * Switches an animated character to a ragdoll. Awake makes all child rigidbodies kinematic, and
 * the first rigidbody found from this object down is cached. Kill makes every rigidbody ignore the
 * player's collider, disables the animator, frees the rigidbodies and throws the cached one up and
 * sideways.
 */
using UnityEngine;

public class RagdollTest : MonoBehaviour {

	Animator anim;
	Rigidbody rb;
	[SerializeField]
	Transform gun;
	Collider playerCollider;
	// Use this for initialization
	void Awake () {

		anim = GetComponent<Animator> ();
		rb = GetComponentInChildren<Rigidbody> ();
		ToggleRagdoll (true);
		
	}
	public void Kill()
	{
		ActivateRagdoll ();
	}

	void ActivateRagdoll()
	{
		playerCollider = GameObject.FindWithTag ("Player").GetComponent<Collider> ();
		IgnoreCollisionsWithPlayer (playerCollider);
		anim.enabled = false;
		ToggleRagdoll (false);
		// Example: a direction roll of 0 and a magnitude of 120 give an impulse of (-120, 400, 0).
		rb.AddForce (Vector3.up * 400 + RandomizeThrow(), ForceMode.Impulse);

	}

	Vector3 RandomizeThrow()
	{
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

	void IgnoreCollisionsWithPlayer(Collider playerCollider)
	{
		// Uses the collider on each rigidbody's own object, so pieces whose colliders sit
		// elsewhere keep colliding with the player.
		Rigidbody[] rbs = this.GetComponentsInChildren <Rigidbody> ();
		for (int i = 0; i < rbs.Length; i++) {
			Physics.IgnoreCollision (rbs [i].GetComponent<Collider> (), playerCollider);
		}
	}

}
