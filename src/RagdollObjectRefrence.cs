using UnityEngine;

/// <summary>
/// Turns an NPC into its ragdoll: animator, agent and AI off, every body under it free.
/// </summary>
public class RagdollObjectRefrence : MonoBehaviour
{
    public float throwForce = 20f;

    public void ActivateRagdoll()
    {
        ActivateRagdoll(Vector3.zero);
    }

    public void ActivateRagdoll(Vector3 direction)
    {
        GetComponent<Animator>().enabled = false;
        if (GetComponent<NavMeshAgent>())
        {
            GetComponent<NavMeshAgent>().enabled = false;
        }
        foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
        {
            if (behaviour != this)
            {
                behaviour.enabled = false;
            }
        }
        gameObject.tag = "Untagged";
        foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>())
        {
            body.isKinematic = false;
            body.AddForce(direction * throwForce, ForceMode.Impulse);
        }
    }
}
