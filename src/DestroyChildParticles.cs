/*
 * Destroys the parent object once this particle system is no longer alive.
 */
using UnityEngine;

public class DestroyChildParticles : MonoBehaviour {

    private void LateUpdate()
    {
        if (GetComponent<ParticleSystem>().IsAlive().Equals(false))
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
