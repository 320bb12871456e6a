/*
 * Every wanderTime seconds, it sends the agent to a random point within wanderRadius on x and z
 * around the place where it started.
 */
using UnityEngine;

public class WanderingAI : MonoBehaviour
{
    public float wanderRadius = 10f;
    public float wanderTime = 5f;

    NavMeshAgent agent;
    Vector3 startPosition;
    /// <summary>
    /// Starts at zero, so the first destination is set on the first Update.
    /// </summary>
    float timer;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        startPosition = transform.position;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        // While the agent is off, the timer keeps running down, so a new destination comes as soon
        // as the agent is on again.
        if (timer <= 0 && agent.isActiveAndEnabled)
        {
            timer = wanderTime;
            agent.SetDestination(startPosition + new Vector3(Random.Range(-wanderRadius, wanderRadius), 0, Random.Range(-wanderRadius, wanderRadius)));
        }
    }
}
