/*
 * Removes cars that enter this trigger and asks BallLauncher to spawn the next one.
 */
using UnityEngine;

public class destroyCar : MonoBehaviour
{
    public delegate void carInstantiate();
    public static event carInstantiate carReset;

    
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Cars")
        {
           Destroy(other.gameObject);
            // Keeps one car on the road even when no shot hits it.
            FindObjectOfType<BallLauncher>().carsInstantiate();
        }

    }
}
