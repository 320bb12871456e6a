/*
 * Turns a transform part way toward a target on each call, by turnSpeed times the frame time.
 */
using UnityEngine;

public static class UtilityFunctions
{
    public static void lookAtTarget(Transform self, Transform target, float turnSpeed)
    {
        Quaternion rotation = Quaternion.LookRotation(target.position - self.position);
        self.rotation = Quaternion.Slerp(self.rotation, rotation, turnSpeed * Time.deltaTime);
    }
}
