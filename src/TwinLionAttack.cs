using UnityEngine;

/// <summary>
/// The twin attack's clone: runs to its target, attacks it, gives the camera back to the monster
/// and goes.
/// </summary>
public class TwinLionAttack : MonoBehaviour
{
    public Transform target;
    public float speed = 15f;
    public float attackDistance = 2f;

    void Update()
    {
        if (target)
        {
            transform.LookAt(target.position);
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, target.position) > attackDistance)
            {
                return;
            }
            SingletonForScripts<References>.Instance._npcDetectionManager.AttackNPC(target.GetComponent<Collider>(), transform.position, Constants.AttackType.HIT);
        }
        SingletonForScripts<References>.Instance.smooth_follow.target = SingletonForScripts<References>.Instance.player.Find("EmptyBody");
        Destroy(gameObject);
    }
}
