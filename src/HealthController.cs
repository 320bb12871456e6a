/*
 * Passes a fixed damage to the player's controller unless the level has already failed.
 */
using UnityEngine;

public class HealthController : MonoBehaviour
{
    public float damage = 0.1f;

    public void ReducePlayerHealth()
    {
        if (Variables.isLevelFail)
        {
            return;
        }
        GetComponent<PlayerController>().setHealth(damage);
    }
}
