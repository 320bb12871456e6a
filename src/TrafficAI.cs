/*
 * While active, it moves its object forward along its own z axis at speed units per second.
 */
using UnityEngine;

public class TrafficAI : MonoBehaviour
{
    public bool active = true;
    public float speed = 8f;

    void Update()
    {
        if (active)
        {
            transform.Translate(0, 0, speed * Time.deltaTime);
        }
    }
}
