/*
 * Every frame it detaches its object from any parent, keeping it at the scene root.
 */
using UnityEngine;

public class DeAttachParent : MonoBehaviour
{
    void Update()
    {
        if (transform.parent)
        {
            transform.SetParent(null);
        }
    }
}
