/*
 * Animator state behaviour for a grab reaction: on entry it clears GotHit and marks a
 * Player-tagged object busy; each frame it calls RunImmediatelyAfterHit; on exit it clears the
 * busy flag.
 */
using UnityEngine;

public class RandomGrab : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clearing GotHit here stops the transition that led into this state from firing again.
        animator.SetBool("GotHit", false);
        if (animator.transform.CompareTag("Player"))
        {
            animator.GetComponent<PlayerController>().isBusy = true;
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.transform.CompareTag("Player"))
        {
            // Runs every frame for as long as the state is active.
            animator.GetComponent<PlayerController>().RunImmediatelyAfterHit();
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.transform.CompareTag("Player"))
        {
            animator.GetComponent<PlayerController>().isBusy = false;
        }
    }
}
