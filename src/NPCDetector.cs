/*
 * A component with no members and no behaviour.
 */
using UnityEngine;

public class NPCDetector : MonoBehaviour
{
}
