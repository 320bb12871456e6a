/*
 * Spins this object around its local Z axis at 60 degrees per second. Awake picks the direction at
 * random, since the integer Random.Range(0,2) gives 0 or 1.
 */
using UnityEngine;

public class RotateEffect : MonoBehaviour {
    Transform particleTransform;
    int rotationFactor;

    private void Awake()
    {
        particleTransform = transform;
        if (Random.Range(0,2) == 0)
        {
            rotationFactor = 60;
        }
        else
        {
            rotationFactor = -60;
        }
    }


    private void Update()
    {
        
        particleTransform.Rotate(0, 0, rotationFactor * Time.deltaTime);

    }
}
