/*
 * Breaks apart when the player runs into it, leaving a short-lived effect.
 */
using UnityEngine;

public class PlayerTriggersWithBoat : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collide)
    {
        if(collide.gameObject.CompareTag("Player"))
        {
            // Destroy is deferred to the end of the frame, so the next line still runs; the
            // spawned prop is removed after 2 seconds at the player's position.
            Destroy(gameObject);
            Destroy(Instantiate(Resources.Load("Props/wood_animation_for_boat_ 1"), collide.transform.position, Quaternion.identity), 2);
        }
    }
}
