/*
 * Gives an enemy a health pool built once at Awake from totalHealth. Each hit lowers it, then
 * shows and updates the HUD enemy bar. On death it hides the bar, scores by the enemy's tag and
 * turns the enemy into a ragdoll.
 */
using UnityEngine;

public class EnemyHealthController : MonoBehaviour
{
    public int totalHealth = 100;
    NPCHealth health;

    void Awake()
    {
        // totalHealth is read only here, so changing it after Awake leaves the pool unchanged.
        health = new NPCHealth(totalHealth);
    }

    public void ReduceHealthEnemy(int amount)
    {
        EventHandlerHUD hud = SingletonForScripts<References>.Instance._eventHandlerHUD;
        health.reduceHealth(amount);
        hud.enemy_health_bar.SetActive(true);
        hud.setEnemyHealth(health.getCurrentHealth(), health.getTotalHealth());
        if (health.getDeathStatus())
        {
            hud.enemy_health_bar.SetActive(false);
            SingletonForScripts<References>.Instance._pointsmanager.updateScoreTagBased(tag);
            GetComponent<RagdollObjectRefrence>().ActivateRagdoll();
        }
    }
}
