/*
 * Wraps an NPC's Animator to play its death animation, and can switch off whichever navigation,
 * wandering and behavior tree components the NPC has.
 */
using UnityEngine;

public class NPCAnimationController : MonoBehaviour
{
    NPCAnimation npcAnimation;

    void Awake()
    {
        npcAnimation = new NPCAnimation(GetComponent<Animator>());
    }

    public void disableAI()
    {
        // Each of these components is optional; an absent one is skipped.
        if (GetComponent<NavMeshAgent>())
        {
            GetComponent<NavMeshAgent>().enabled = false;
        }
        if (GetComponent<WanderingAI>())
        {
            GetComponent<WanderingAI>().enabled = false;
        }
        if (GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
        {
            GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
        }
    }

    public void playDeathAnimation()
    {
        npcAnimation.deathAnimation();
    }
}
