/*
 * A plain health counter that starts full. reduceHealth subtracts only while health is positive
 * and records death at zero or below. regenerateHealth adds one point per call, up to the total.
 */
using UnityEngine;

public class PlayerHealth {

	private int currentHealth ;
	private int totalhealth;
	private bool isDead;

	public PlayerHealth(int totalhealth)
	{
		this.totalhealth = totalhealth;
		currentHealth = totalhealth;
		isDead = false;
	}

	public int getTotalHealth()
	{
		return totalhealth;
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
		// A large decrement can push health below zero: 5 minus 8 gives -3, which marks the player
		// dead and blocks further reductions.
		if (currentHealth > 0)
		{
			currentHealth -= healthDecrement;
			isDead = checkDeathStatus ();
		}
	}

	public void regenerateHealth()
	{
		if (currentHealth < totalhealth)
			currentHealth += 1;
	}

	public bool getDeathStatus()
	{
		return isDead;
	}

	private bool checkDeathStatus()
	{
		if(currentHealth <=0)
		{
			return true;
		}
		return false;
	}
}
