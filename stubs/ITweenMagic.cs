// Stand-in for the iTween Magic UI tween: moves its object to its end position and back to where it stood, at once.
using UnityEngine;

public class ITweenMagic : MonoBehaviour
{
    public Vector3 endPosition;
    Vector3 startPosition;

    public void PlayForwardUIMovement()
    {
        startPosition = transform.localPosition;
        transform.localPosition = endPosition;
    }

    public void PlayReverseUIMovement()
    {
        transform.localPosition = startPosition;
    }
}
