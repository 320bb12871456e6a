/*
 * Destroys its own object once the attached particle system is no longer alive.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour {

    private void LateUpdate()
    {
        if (GetComponent<ParticleSystem>().IsAlive().Equals(false))
        {
            Destroy(gameObject);
        }
    }
}
