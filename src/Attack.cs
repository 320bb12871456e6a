using UnityEngine;

public class Attack : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Variables.isAttack = true;
        if (animator.transform.CompareTag("Player"))
        {
            animator.transform.GetComponent<PlayerController>().isBusy = true;
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("attack", 0);
        Variables.isAttack = false;
        if (animator.transform.CompareTag("Player"))
        {
            animator.transform.GetComponent<PlayerController>().isBusy = false;
        }
    }
}
