// Stand-in for the particle effect pack's settings component: holds the target its effect flies to.
using UnityEngine;

public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
}
