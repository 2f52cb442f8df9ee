/*
 * Logs a message when the fail dialog object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameFailDialog : MonoBehaviour
{
    void Start()
    {
        print("Failed Dialog");
    }
   
}
