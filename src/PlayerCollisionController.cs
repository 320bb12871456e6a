/*
 * While a trigger stays in contact with a "Building", each physics step lowers its ObjectShake
 * health and shakes it for 0.1 s. Below 8 it plays a particle explosion. Below 0 it also runs
 * OnDeath.
 */
using UnityEngine;

public class PlayerCollisionController : MonoBehaviour {

	private ParticleSystem leavesEffect;
    private Collider[] allColliders;

	void OnTriggerStay(Collider collide)
	{
        // Unity still sends trigger callbacks to disabled components, so this check lets disabling
        // the script stop the damage.
        if (!enabled)
        {
            return;
        }

		if (collide.gameObject.CompareTag ("Building")) {
			collide.gameObject.GetComponent<ObjectShake> ().descreseHealth ();
			collide.gameObject.GetComponent<ObjectShake> ().shakeDuration = 0.1f;

			if (collide.gameObject.GetComponent<ObjectShake> ().buildingsHealth < 8) {
				collide.gameObject.GetComponent<ObjectShake> ().ParticleExplosion ();
			}
			if (collide.gameObject.GetComponent<ObjectShake> ().buildingsHealth < 0) {
				collide.gameObject.GetComponent<ObjectShake> ().OnDeath ();
			}
		}
	}

	void OnTriggerExit(Collider collide)
	{

		if (collide.gameObject.CompareTag ("Building")) {

		}
	}
}
