/*
 * Deactivates any object tagged Rope that enters this object's trigger collider.
 */
using UnityEngine;

public class AxeCutRope : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Rope")
        {
            other.gameObject.SetActive(false);
        }
    }
}
