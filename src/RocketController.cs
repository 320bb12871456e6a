/*
 * Drives a homing rocket toward the player. It aims at the first child of the object tagged
 * "Player", speeds up steadily, turns sharply for half a second and then only weakly. On touching
 * the Player object itself, it spawns an explosion, plays a sound during gameplay, triggers the
 * player's hit animation and is destroyed. It is removed after 10 seconds whether or not it hits.
 */
using UnityEngine;

public class RocketController : MonoBehaviour {
	
	[SerializeField]
	private GameObject rocketExplosionEffect;
	
	private GameObject playerObject;
	private Transform playerTransform;
	private Transform rocketTransform;
	private float translateSpeed;
	private float accelerationRate;
	private float turnSpeed;
	private bool isExploded;
	
	void Awake()
	{
		rocketTransform = transform;
		translateSpeed = 20.0f;
		accelerationRate = 5.0f;
		turnSpeed = 2.0f;
		isExploded = false;
		
		Invoke("StopSeeking", 0.5f); // After launching, the rocket loses its lock.
		Destroy(gameObject, 10f);
	}
	
	void Start()
	{
		playerObject = GameObject.FindWithTag("Player");
		// The rocket aims at the first child, but the hit check compares against the tagged parent
		// object.
		playerTransform = playerObject.transform.GetChild(0);
		
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState ().Equals (GameManager.GameState.GAMEPLAY)) 
		{
			if(UserPrefs.isSound)
			{
				SingeltonBase<SoundManager>.Instance.playOtherSound(7);
			}
		}
	}
	
	void Update()
	{
		if(!isExploded) 
		{
			// Speed grows linearly as 20 + 5t. After 2 seconds the rocket moves 30 units per
			// second.
			translateSpeed    += Time.deltaTime * accelerationRate;
			UtilityFunctions.lookAtTarget(rocketTransform, playerTransform, turnSpeed); // Rotating rocket
			rocketTransform.Translate(0,0,Time.deltaTime * translateSpeed); // Move forward
		}
	}
	
	void StopSeeking()
	{
		// A turn speed of 0.1 leaves the rocket flying almost straight, so the player can dodge
		// it.
		turnSpeed = 0.1f;
	}
	
	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.Equals (playerObject)) 
		{
			// Setting this stops Update's movement for the rest of the frame before Destroy takes
			// effect.
			isExploded = true;
			Instantiate(rocketExplosionEffect, transform.position, Quaternion.identity);
			
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState ().Equals (GameManager.GameState.GAMEPLAY)) 
			{
				if(UserPrefs.isSound)
				{
					SingeltonBase<SoundManager>.Instance.playOtherSound(6);
				}
			}
			
			obj.GetComponent<PlayerController> ().playHitAnimation();		    	
			Destroy (gameObject);
		}
	}
}
