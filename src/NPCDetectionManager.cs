/*
 * Finds attackable NPCs within range of this object and applies an attack to them. Only objects
 * tagged Enemy, TrafficCar, SuperVillian or Robot count. A stomp hits every such NPC in the
 * sphere, while any other attack hits only the nearest one. AttackNPC picks the effect from the
 * NPC's tag, and other code can also call it directly with a chosen target and origin.
 */
using UnityEngine;

public class NPCDetectionManager : MonoBehaviour
{
    public float range = 5f;
    public int damage = 25;

    public void AttackTarget(Constants.AttackType attackType)
    {
        Collider nearest = null;
        foreach (Collider npc in Physics.OverlapSphere(transform.position, range))
        {
            // Tags are read from each collider itself, so a collider without one of these tags is
            // skipped even if its parent has one.
            if (!npc.CompareTag("Enemy") && !npc.CompareTag("TrafficCar") && !npc.CompareTag("SuperVillian") && !npc.CompareTag("Robot"))
            {
                continue;
            }
            if (attackType == Constants.AttackType.STOMP)
            {
                AttackNPC(npc, transform.position, attackType);
            }
            else if (nearest == null || Vector3.Distance(transform.position, npc.transform.position) < Vector3.Distance(transform.position, nearest.transform.position))
            {
                // Keeps the smallest distance so far; with two NPCs at 3 and 2 units, the one at 2
                // wins.
                nearest = npc;
            }
        }
        // A stomp never sets nearest, so no NPC is hit a second time here.
        if (nearest != null)
        {
            AttackNPC(nearest, transform.position, attackType);
        }
    }

    public void AttackNPC(Collider npc, Vector3 from, Constants.AttackType attackType)
    {
        // The unit vector from the attacker to the NPC is the push direction for the collision
        // effects.
        Vector3 direction = (npc.transform.position - from).normalized;
        switch (npc.tag)
        {
        case "Enemy":
            if (attackType == Constants.AttackType.Grab)
            {
                SingletonForScripts<References>.Instance.ApplyGrabEffect(npc, SingletonForScripts<References>.Instance._playerAttackController.GrabPosition, true);
                // Clearing the tag stops later searches from picking this NPC again; enemies
                // pushed by other attacks keep their tag.
                npc.tag = "Untagged";
            }
            else
            {
                SingletonForScripts<References>.Instance.ApplyCollisionEffectEnemy(npc, direction, true);
            }
            break;
        case "TrafficCar":
            SingletonForScripts<References>.Instance.ApplyCollisionEffectVehicle(npc, direction, true);
            npc.tag = "Untagged";
            break;
        case "SuperVillian":
            // SuperVillian and Robot take the same integer damage; the other tags get effects
            // instead.
            npc.GetComponent<NPCSuperVillian>().ReduceHeath(damage);
            break;
        case "Robot":
            npc.GetComponent<EnemyHealthController>().ReduceHealthEnemy(damage);
            break;
        }
    }
}
