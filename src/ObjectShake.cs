using UnityEngine;

/// <summary>
/// Shakes its object while shakeDuration lasts. On buildings it also keeps their health, bursts and
/// falls.
/// </summary>
public class ObjectShake : MonoBehaviour
{
    public float shakeDuration;
    public float shakeAmount = 0.2f;
    public float buildingsHealth = 50f;
    Vector3 offset, shakenPosition;
    bool exploded;

    // After a follow camera has placed its object, so that the shake shows on it too; the last
    // offset is taken back only where nothing else has moved the object since.
    void LateUpdate()
    {
        if (transform.position == shakenPosition)
        {
            transform.position -= offset;
        }
        offset = Vector3.zero;
        if (shakeDuration > 0)
        {
            offset = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
            transform.position += offset;
            shakeDuration -= Time.deltaTime;
        }
        shakenPosition = transform.position;
    }

    public void descreseHealth()
    {
        buildingsHealth--;
    }

    public void ParticleExplosion()
    {
        if (exploded)
        {
            return;
        }
        exploded = true;
        Instantiate(Resources.Load("Effects/Explosion"), transform.position, Quaternion.identity);
        SingeltonBase<SoundManager>.Instance.playBreakableSound(0);
    }

    public void OnDeath()
    {
        Destroy(Instantiate(Resources.Load("Effects/FireExplosion"), transform.position, Quaternion.identity), 2f);
        Destroy(gameObject);
    }
}
