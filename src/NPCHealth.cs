/*
 * Integer health counter that starts full. Only reduceHealth recomputes the dead flag;
 * setCurrentHealth does not. For example, with a total of 100, reducing by 60 twice leaves -20 and
 * marks the counter dead.
 */
using UnityEngine;

public class NPCHealth {

    int totalHealth;
    int currentHealth;
    bool isDead;

    public NPCHealth(int totalHealth)
    {
        this.totalHealth = totalHealth;
        currentHealth = totalHealth;
        isDead = false;
    }

    public int getTotalHealth()
    {
        return totalHealth;
    }

    public int getCurrentHealth()
    {
        return currentHealth;
    }

    public void setCurrentHealth(int health)
    {
        currentHealth = health;
    }

    public void reduceHealth(int healthDecrement)
    {
        currentHealth -= healthDecrement;
        isDead = checkDeathStatus();
    }

    public bool getDeathStatus()
    {
        return isDead;
    }


    bool checkDeathStatus()
    {
        if (currentHealth <= 0)
        {
            return true;
        }

        return false;
    }
}
