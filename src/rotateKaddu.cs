/*
 * Spins this object each frame by vector times speed, in degrees per second.
 */
using UnityEngine;

public class rotateKaddu : MonoBehaviour
{
    public Vector3 vector;
    public float speed;
   
    void Update()
    {
        transform.Rotate(vector*speed*Time.deltaTime);
    }
}
