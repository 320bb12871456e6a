// Stand-in for the iTween Magic UI tween: moves its object to its end position and back, at once.
using UnityEngine;

public class ITweenMagic : MonoBehaviour
{
    public Vector3 startPosition;
    public Vector3 endPosition;

    public void PlayForwardUIMovement()
    {
        transform.localPosition = endPosition;
    }

    public void PlayReverseUIMovement()
    {
        transform.localPosition = startPosition;
    }
}
