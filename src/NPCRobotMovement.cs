/*
 * Each frame while its agent is active and enabled, it sends the agent to the player's current
 * position.
 */
using UnityEngine;

public class NPCRobotMovement : MonoBehaviour
{
    NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if (agent.isActiveAndEnabled)
        {
            agent.SetDestination(SingletonForScripts<References>.Instance.player.position);
        }
    }
}
