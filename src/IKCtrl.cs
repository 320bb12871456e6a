using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class IKCtrl : MonoBehaviour
{
    Animator animator;


    [SerializeField] private bool ikActive = false;

    [SerializeField] private Transform rightHandObj = null;    // Used for IK effect

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnAnimatorIK()
    {
        if (animator)
        {

            // if the IK is active, set the position and rotation directly to the goal. 
            if (ikActive)
            {

                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                if (rightHandObj)
                {
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
                }
            }

            //if the IK is not active, set the position and rotation of the hand back to the original position
            else
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            }
        }
    }

}
