/*
 * Each time the player hits this fence, it marks the fence dropped, plays a sound if sound is
 * enabled and spawns Sparks from Resources at the fence's position.
 */
using UnityEngine;

public class FenceController : MonoBehaviour {
    bool isDropped;

    // Use this for initialization
    void Awake () {
        isDropped = false;
    }

    void OnCollisionEnter(Collision obj)
    {
        if (obj.gameObject.CompareTag("Player"))
        {
            isDropped = true;
            if (UserPrefs.isSound)
            {
                SingeltonBase<SoundManager>.Instance.playOtherSound(3);
            }
            Instantiate(Resources.Load("Sparks"), this.transform.position, Quaternion.identity);

        }
    }
}
