using UnityEngine;

public class Idle : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.transform.CompareTag("Player"))
        {
            animator.SetInteger("idle", 0);
            animator.GetComponent<PlayerController>().isBusy = false;
            GameObject.Find("EmptyBody").transform.parent = SingletonForScripts<References>.Instance.player;
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
