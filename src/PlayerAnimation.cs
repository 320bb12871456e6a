/*
 * Wraps an Animator and drives it through six bool parameters. Each non-empty state method sets
 * its own flag true and all the others false, so after any of them exactly one flag is set.
 * isAttack is only ever cleared here, never set.
 */
using UnityEngine;

public class PlayerAnimation{

	private Animator playerAnim;

	public PlayerAnimation(Animator animator)
	{
		playerAnim = animator;
	}

	public bool CurrentAnimationEquals(string animationState)
	{
		// Returns the named bool parameter. That is the flag last set through this class, not
		// proof that the animator has reached that state.
		return playerAnim.GetBool(animationState);
	} 
	
	public float CurrentAnimationBlendEquals(string animationState)
	{
		// Returns the named float parameter as currently stored on the animator.
		return playerAnim.GetFloat (animationState);
	} 

	public void IdleAnimation()
	{
		playerAnim.SetBool("isIdle", true);	
		playerAnim.SetBool("isWalkBack", false);
		playerAnim.SetBool("isRun", false);
		playerAnim.SetBool("getHit", false);
		playerAnim.SetBool("isDie", false);
		playerAnim.SetBool ("isAttack", false);
	}
	
	public void RunAnimation()
	{
		playerAnim.SetBool ("isWalkBack", false);
		playerAnim.SetBool("isRun", true);
		playerAnim.SetBool("getHit", false);
		playerAnim.SetBool("isDie", false);
		playerAnim.SetBool("isIdle", false);
		playerAnim.SetBool ("isAttack", false);
	}

	public void WalkAnimation()
	{	
		// Walking uses the "isWalkBack" flag.
		playerAnim.SetBool ("isWalkBack", true);
		playerAnim.SetBool("isRun", false);
		playerAnim.SetBool("getHit", false);
		playerAnim.SetBool("isDie", false);
		playerAnim.SetBool("isIdle", false);
		playerAnim.SetBool ("isAttack", false);
	}
	
	public void SwimAnimation()
	{
	
	}	

	public void GetHitAnimation()
	{
		playerAnim.SetBool("getHit", true);
		playerAnim.SetBool ("isWalkBack", false);
		playerAnim.SetBool("isRun", false);
		playerAnim.SetBool("isDie", false);
		playerAnim.SetBool("isIdle", false);
		playerAnim.SetBool ("isAttack", false);
	}
	
	public void DeathAnimation()
	{
		playerAnim.SetBool("isDie", true);
		playerAnim.SetBool ("isWalkBack", false);
		playerAnim.SetBool("isRun", false);
		playerAnim.SetBool("getHit", false);
		playerAnim.SetBool("isIdle", false);
		playerAnim.SetBool ("isAttack", false);
	}
}
