/*
 * Spins its object around the world up axis at rotateSpeed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;

public class rotateScript : MonoBehaviour
{
    public float rotateSpeed = 30;

    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
    }
}
