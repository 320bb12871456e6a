/*
 * Acts as an activation zone for objects that pass through its trigger. On enter it switches an
 * object from legacy Animation playback to an enabled Animator, enables DeAttachParent and makes
 * its Rigidbody dynamic; on exit it reverses those steps, except that the legacy Animation is left
 * disabled.
 */
using UnityEngine;

public class NPCDisableEnableInSpecificRange : MonoBehaviour {

    void OnTriggerEnter(Collider collide)
    {
        // Each component is checked separately, so an object carrying any subset of them is
        // handled.
        if (collide.gameObject.GetComponent<Animation>())
        {
            collide.gameObject.GetComponent<Animation>().enabled = false;
        }
        if (collide.gameObject.GetComponent<DeAttachParent>())
        {
            collide.gameObject.GetComponent<DeAttachParent>().enabled = true;
        }
        if (collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
        if (collide.gameObject.GetComponent<Animator>())
        {
            collide.gameObject.GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Leaving the zone makes the Rigidbody kinematic and turns off the Animator and DeAttachParent
    /// again.
    /// </summary>
    void OnTriggerExit(Collider collide)
    {
        if (collide.gameObject.GetComponent<DeAttachParent>())
        {
            collide.gameObject.GetComponent<DeAttachParent>().enabled = false;
        }
        if (collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        if (collide.gameObject.GetComponent<Animator>())
        {
            collide.gameObject.GetComponent<Animator>().enabled = false;
        }
    }
}
