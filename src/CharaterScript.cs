/*
 * Sets up the player character for the chosen axe and environment. It turns on the chosen axe,
 * sets the skybox and ambient light, loads the "Desert" prefab for that environment from
 * Resources, and places itself by BallLauncher.randomIndex. Its public methods pass on the throw
 * sequence: the axe animation, the catapult pull through pullBallByCataPult, and back to idle
 * after a reset, which clears BallLauncher.isBallLaunch.
 */
using UnityEngine;

public class CharaterScript : MonoBehaviour
{
    public AudioSource hitSoundSFX;
    public GameObject[] axes;
    public Vector3[] pos;
    public Vector3[] rot;
    public Material skyNightMat;
    public Material[] skyDefault;

    void Start()
    {
        for (int i = 0; i < axes.Length; i++)
        {
            axes[i].SetActive(false);
        }
        int selectAxe = PlayerPrefs.GetInt("SelectAxe");
        // SelectAxe defaults to 0, so axes needs an entry for every stored value.
        axes[selectAxe].SetActive(true);
        int envIndex = PlayerPrefs.GetInt("SelectEnv");
        if (envIndex==1)
        {
            RenderSettings.skybox = skyNightMat;
            RenderSettings.ambientSkyColor = new Color(0.2573529f, 0.2573529f, 0.2573529f);
            RenderSettings.ambientEquatorColor = new Color(0.5441177f, 0.5361159f, 0.5361159f);
            RenderSettings.ambientGroundColor = new Color(0.4338235f, 0.3887692f, 0.3317474f);

        }
        else
        {
            // In every environment except 1, the skybox is taken from skyDefault at the
            // environment index.
            RenderSettings.skybox = skyDefault[envIndex];
            RenderSettings.ambientSkyColor = new Color(1f, 1f, 1f);
            RenderSettings.ambientEquatorColor = new Color(0.7720588f, 0.7720588f, 0.7720588f);
            RenderSettings.ambientGroundColor = new Color(0.7426471f, 0.7023223f, 0.6552768f);
        }

       Instantiate(Resources.Load("Desert" + envIndex, typeof(GameObject)));
       // pos and rot need one entry per target index, 0 to 2.
       transform.position = pos[BallLauncher.randomIndex];
        transform.eulerAngles = rot[BallLauncher.randomIndex];
    }

    public void characterCutRopeAnim()
    {
        playClick();
        // The axe swing starts only while no ball is in flight.
        if (BallLauncher.isBallLaunch == false)
        {
            transform.GetComponent<Animator>().SetBool("AxeHit", true);
        }
    }
    public void hitSoundSFXFunc()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            hitSoundSFX.Play();
        }
    }

    public void characterIdle()
    {
        transform.position = pos[BallLauncher.randomIndex];
        transform.eulerAngles = rot[BallLauncher.randomIndex];
        transform.GetComponent<Animator>().SetBool("AxeHit", false);
        // Clearing the shared flag here is what lets Launch fire again.
        BallLauncher.isBallLaunch = false;
    }

    public void cataPultAnimFunc()
    {
        FindObjectOfType<pullBallByCataPult>().pullAnim();
    }

    public void playClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("Click").GetComponent<AudioSource>().Play();
        }
    }
}
