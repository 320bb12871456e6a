/*
 * Car health drops by damage on each hit and fails the level once it reaches zero.
 */
using UnityEngine;

public class HealthControllerCar : MonoBehaviour
{
    public float health = 100f;
    public float damage = 10f;

    public void ReducePlayerHealth()
    {
        health -= damage;
        if (health <= 0 && !Variables.isLevelFail)
        {
            Camera.main.GetComponent<GameOverManager>().LevelFail();
        }
    }
}
