/*
 * Animator state behaviour that brackets an attack state. On entry it raises the shared attack
 * flag; for the player it also marks the player busy and disables the CharacterController so the
 * animation drives movement. On exit it reverses both, restores time scale, resets the camera
 * changed by SpellAttack2, and zeroes the superattack and attack parameters the HUD sets.
 */
using UnityEngine;


public class MonkeyAttack : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Variables.isAttack = true;
		if (animator.transform.CompareTag ("Player")) {
			animator.GetComponent<PlayerController> ().isBusy = true;
			animator.GetComponent<CharacterController> ().enabled = false;
		}

	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Variables.isAttack = false;
		if (animator.transform.CompareTag ("Player")) {
			animator.GetComponent<PlayerController> ().isBusy = false;
			animator.GetComponent<CharacterController> ().enabled = true;
		}
		Time.timeScale = 1.0f;
		FindObjectOfType<UnityStandardAssets.Utility.SmoothFollowNew> ().distance = 6;
		FindObjectOfType<UnityStandardAssets.Utility.SmoothFollowNew> ().RotationY = 0f;
		animator.SetInteger ("superattack", 0);
		animator.SetInteger ("attack", 0);
	}

}
