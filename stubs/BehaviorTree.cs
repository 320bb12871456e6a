// Stand-in for the Behavior Designer AI package: its tree and shootable behaviours, which the game only switches off.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
    }
}

namespace BehaviorDesigner.Runtime.Tactical
{
    public class Shootable : MonoBehaviour
    {
    }
}
