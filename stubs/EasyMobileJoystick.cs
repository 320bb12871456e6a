// Stand-in for the Easy Mobile on-screen joystick: its stick position (-1..1 on each axis) is set by the host.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
    public Vector2 position;
}
