/*
 * Turns the catapult to face the target chosen by BallLauncher.randomIndex and drives its pull
 * animation; pullBallFunc hands the release to BallLauncher.Launch.
 */
using UnityEngine;

public class pullBallByCataPult : MonoBehaviour
{
    public GameObject rope;
    public Animator cataPult;
    /// <summary>
    /// Yaw angles for target indices 0 to 2.
    /// </summary>
    float[] rotCataPult = { 169f,180, 191f };
 

    // Use this for initialization
    void Start()
    {
        transform.eulerAngles = new Vector3(0,rotCataPult[BallLauncher.randomIndex], 0);
    }
    public void pullAnim()
    {
        cataPult.SetBool("pull", true);
    }
    public void pullAnimBack()
    {
        cataPult.SetBool("pull", false);
    }

    public void resetCharacterAndCataPultPosition()
    {
        // characterIdle also clears BallLauncher.isBallLaunch before the catapult is turned again.
        FindObjectOfType<CharaterScript>().characterIdle();
        changePosition();
    }
    public void changePosition()
    {

        rope.SetActive(true);
        transform.eulerAngles = new Vector3(0, rotCataPult[BallLauncher.randomIndex], 0);
    }

    public void pullBallFunc()
    {
        FindObjectOfType<BallLauncher>().Launch();
    }
}
