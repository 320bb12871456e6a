/*
 * A plain class, not a component, that wraps an Animator passed in by its owner and sets named
 * Bool and Float parameters.
 */
using UnityEngine;

public class NPCAnimation {
    Animator NPCAnim;

    public NPCAnimation(Animator animator)
    {
        NPCAnim = animator;
    }

    public void turnOnAnimator()
    {   NPCAnim.enabled = true;
    }

    public void turnOffAnimator()
    {
        NPCAnim.enabled = false;
    }

    /// <summary>
    /// Reads a Bool parameter, not the animator's current state.
    /// </summary>
    public bool currentAnimationEquals(string animationState)
    {
        return NPCAnim.GetBool(animationState);
    }

    public float currentAnimationBlendEquals(string animationState)
    {
        return NPCAnim.GetFloat(animationState);
    }

    /// <summary>
    /// Idle and locomotion each raise their own flag and clear the other two.
    /// </summary>
    public void idleAnimation()
    {
        NPCAnim.SetBool("IsIdle", true);
        NPCAnim.SetBool("IsLocomotion", false);
        NPCAnim.SetBool("IsAttack", false);
    }

    public void locomotionAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        NPCAnim.SetBool("IsLocomotion", true);
        NPCAnim.SetBool("IsAttack", false);
    }

    /// <summary>
    /// Raises IsMove but leaves IsLocomotion as it was.
    /// </summary>
    public void moveAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        NPCAnim.SetBool("IsMove", true);
        NPCAnim.SetBool("IsAttack", false);
    }

    public void setLocomotionSpeed(float speed)
    {
        NPCAnim.SetFloat("Speed", speed);
    }

    /// <summary>
    /// Raises IsAttack only; idle and locomotion flags stay as they are.
    /// </summary>
    public void attackAnimation()
    {
        NPCAnim.SetBool("IsAttack", true);
      
    }

    /// <summary>
    /// Clears the other three flags before raising IsDeath.
    /// </summary>
    public void deathAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        NPCAnim.SetBool("IsLocomotion", false);
        NPCAnim.SetBool("IsAttack", false);
        NPCAnim.SetBool("IsDeath", true);
    }

    bool isAnimationAvailable(string layerName, string animationName)
    {
        // GetLayerIndex returns -1 for an unknown layer name; the state name is hashed to match
        // HasState.
        return NPCAnim.HasState(NPCAnim.GetLayerIndex(layerName), Animator.StringToHash(animationName));
    }
}
