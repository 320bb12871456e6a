/*
 * Holds only a public reference to a player selection listener.
 */
using UnityEngine;

public class PlayerChoiceHandler : MonoBehaviour
{
    public PlayerSelectionListener buyController;
}
