/*
 * Points this object at the nearest object tagged "Hud" from the player. EnableHintArrow picks the
 * target by distance and LateUpdate turns the arrow toward it every frame. The Player lookup in
 * Start is retried during the search if it came back empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowController : MonoBehaviour
{

    GameObject arrow;
    /// <summary>
    /// Stays null until EnableHintArrow finds a Hud object; while null, LateUpdate leaves the
    /// arrow's rotation alone.
    /// </summary>
    GameObject currTarget = null;
    GameObject player;
    Rigidbody[] animals;
    Dictionary<int, string> targets;


    // Use this for initialization
    void Start()
    {
        arrow = gameObject;
        animals = FindObjectsOfType<Rigidbody>();
        player = GameObject.FindWithTag("Player");
        targets = new Dictionary<int, string>();

        populateObjectiveDictionary();
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the arrow aims at where the target is after this
    /// frame's movement.
    /// </summary>
    void LateUpdate()
    {
        if (arrow != null)
        {
            if (currTarget != null)
            {
                arrow.transform.LookAt(currTarget.transform.position);
            }
        }
    }

    public void EnableHintArrow(List<int> objectives)
    {
        // The search only accepts Hud objects nearer than 1000 units. If none qualify, the
        // previous target is kept. For example, with distances 1200, 40 and 15, the object at 15
        // is chosen.
        float minDist = 1000;

        GameObject[] hudObjects = GameObject.FindGameObjectsWithTag("Hud");

        for (int i = 0; i < hudObjects.Length; i++)
        {

            if (!player)
            {
                player = GameObject.FindWithTag("Player");
            }


            var localdist = Vector3.Distance(player.transform.position, hudObjects[i].transform.position);
            if (localdist < minDist)
            {
                currTarget = hudObjects[i];
                minDist = localdist;
            }
        }
    }

    public void UpdateArrowTarget()
    {
    }


    public void EnableHintArrow()
    {
    }

    void populateObjectiveDictionary()
    {
    }

    string getObjectiveName(int key)
    {
        // The Dictionary indexer throws KeyNotFoundException for a key that is absent.
        return targets[key];
    }
}
