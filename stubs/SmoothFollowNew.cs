// Stand-in for the Standard Assets smooth-follow camera: keeps the camera behind its target, looking at it; with no
// target it takes the spawned monster's "EmptyBody", as the scripts hand it over.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollowNew : MonoBehaviour
    {
        public Transform target;
        public float distance = 5.5f;
        public float RotationY;
        public bool isFightSequence;

        void LateUpdate()
        {
            if (!target && GameObject.FindWithTag("Player"))
                target = GameObject.FindWithTag("Player").transform.Find("EmptyBody");
            if (!target)
                return;
            Quaternion rotation = Quaternion.Euler(0f, target.eulerAngles.y + RotationY, 0f);
            transform.position = target.position - rotation * Vector3.forward * distance;
            transform.LookAt(target);
        }
    }
}
