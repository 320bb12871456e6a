/*
 * When the player collides with this object, spawns a FireExplosion effect from Resources at its
 * position and plays sounds if sound is on. Variables.repetitionFire is shared, so after one
 * explosion no instance fires again until some instance's Start resets it to 0.
 */
using UnityEngine;

public class ExplosionEffectController : MonoBehaviour {
	GameObject player;
    // Use this for initialization
    void Start () {
        Variables.repetitionFire = 0;
        player = GameObject.FindWithTag("Player");
		
	}
	
	void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player") && Variables.repetitionFire.Equals(0))
        {

            Instantiate(Resources.Load("Effects/FireExplosion"), this.transform.position, Quaternion.identity);
            if (UserPrefs.isSound)
            {
                SingeltonBase<SoundManager>.Instance.playBreakableSound(0);
                SingeltonBase<SoundManager>.Instance.playOtherSound(5);
            }
            Variables.repetitionFire++;
        }
        
    }
}
