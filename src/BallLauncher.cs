/*
 * Runs the catapult shooting loop: each round picks one of three targets, spawns a kinematic ball
 * at the launch point and sends a random car along a road. A launch computes a velocity that arcs
 * the ball through a fixed apex height onto the chosen target, under a gravity value tied to the
 * round's slider setting. When the ball hits the ground or a car, scores and tries are updated in
 * PlayerPrefs and a new round starts. Losing the last try starts a chain of delayed Invoke calls:
 * the rate dialog, then an interstitial ad, then the fail dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BallLauncher : MonoBehaviour
{
    /// <summary>
    /// Result of CalculateLaunchData, holding the start velocity and the flight time that DrawPath
    /// uses to sample the arc.
    /// </summary>
    struct LaunchData
    {
        public readonly Vector3 initialVelocity;
        public readonly float timeToTarget;

        public LaunchData(Vector3 initialVelocity, float timeToTarget)
        {
            this.initialVelocity = initialVelocity;
            this.timeToTarget = timeToTarget;
        }

    }

    public Animator chAnim;
    public Text playerScore;
    int currentScore;
    public Text tries;
    int hitTries;
    public Text popUpPoints;
    public Text popUpMissed;
    public GameObject popParent;

    public Slider sliderBar;

    /// <summary>
    /// Slider value for each target index, read with randomIndex, so it needs at least three
    /// entries to match target and drawLines.
    /// </summary>
    public float[] arrayfloat = { 0.3f, 0.68f,1f };
   
    public GameObject particlehitGround;
    public GameObject particlehitCars;


    public GameObject ballPrefabsStone;
    public GameObject ballPrefabsPumpkin;
    public GameObject ballprefbs;
    /// <summary>
    /// Static so CharaterScript can read it and clear it; true from Launch until characterIdle runs
    /// during the next reset, and it blocks a second launch.
    /// </summary>
    public static bool isBallLaunch;
    /// <summary>
    /// h is the apex height above the launch point and gravity the vertical acceleration used for
    /// the trajectory; both are set again for each round from the slider value.
    /// </summary>
    public float h = 20;
    public float gravity = -45;

    public Transform[] target;
    public GameObject[] drawLines;
    public Transform ballBackPos;
    public Transform prefabsCar;
    public Transform[] cars;
    int indexforcar;
    public Transform[] carInstantiatePoints;
    int pointIndex;
    public float carSpeed=10;
    /// <summary>
    /// Index of the active target, shared with CharaterScript and pullBallByCataPult, which place
    /// the character and catapult from it.
    /// </summary>
    public static int randomIndex;
    public bool debugPath;
    public GameObject gameButtons;
    public GameObject rateUsDialog;
    public GameObject gamefailDialogBox;
    public Text currentScoreText;
    public Text highScoreText;

    public float gravityStrength;

    public GameObject sounds;
    public AudioSource destructionSFXCar;

    // Use this for initialization
    void Awake()
    {
        // Placeholder gravity; Launch replaces it with the trajectory gravity before the ball is
        // released.
        Physics.gravity = new Vector3(0, gravityStrength, 0);

        // Each scene load starts a run with score 0 and 3 tries.
        PlayerPrefs.SetInt("CurrentScore", 0);
        PlayerPrefs.SetInt("HitTries", 3);
        int soundValue = PlayerPrefs.GetInt("Sound", 1);
        if (soundValue == 1)
        {
            sounds.SetActive(true);
        }
        else
        {
            sounds.SetActive(false);
        }
        popUpMissed.gameObject.SetActive(false);
        popUpPoints.gameObject.SetActive(false);
        gamefailDialogBox.SetActive(false);
        rateUsDialog.SetActive(false);
        popParent.SetActive(false);
        gameButtons.SetActive(true);
    
        playerScore.text = "" + PlayerPrefs.GetInt("CurrentScore");

       

        tries.text = "" + PlayerPrefs.GetInt("HitTries");

        // resetBallAndTargetPos picks randomIndex here, in Awake, so the other scripts read an
        // index that is already chosen when their Start runs.
        carsInstantiate();
        resetBallAndTargetPos();


        // The static keeps its value across scene loads, so it is cleared here.
        isBallLaunch = false;
        DrawPath();
        // For the first round these values replace the ones resetBallAndTargetPos just set; for
        // slider 0.3 gravity becomes -40 instead of -50.
        if (sliderBar.value == 0.3f)
        {
            h = 19;
            gravity = -40;

        }else if (sliderBar.value == 0.68f)
        {
            h = 19;
            gravity = -56;

        }
        else if (sliderBar.value == 1f)
        {
            h = 19;
            gravity = -85;

        }
    }

    private void Start()
    {
        AdScript.Instance.RequestBanner();
        AdScript.Instance.ShowBanner();
        AdScript.Instance.RequestInterstitial();
        AdScript.Instance.RequestRewardBasedVideo();
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so spawn point is 0 or 1 and car type
    /// is 0 to 7; cars needs eight entries. The car's first child is shown only in environment 1.
    /// </summary>
    public void carsInstantiate()
    {
        pointIndex = UnityEngine.Random.Range(0, 2);
        carSpeed = UnityEngine.Random.Range(15f, 25f);
        indexforcar = UnityEngine.Random.Range(0, 8);
               prefabsCar = Instantiate(cars[indexforcar], carInstantiatePoints[pointIndex].position, carInstantiatePoints[pointIndex].rotation);

        int envIndex = PlayerPrefs.GetInt("SelectEnv");
        if (envIndex == 1)
        {
            prefabsCar.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            prefabsCar.transform.GetChild(0).gameObject.SetActive(false);
        }

    }
    void FixedUpdate()
    {
        if (prefabsCar != null)
        {
            // Time.deltaTime gives the fixed step inside FixedUpdate, so the car moves carSpeed
            // units per second along its own forward axis.
            prefabsCar.Translate(Vector3.forward * Time.deltaTime * carSpeed);
        }
        if (debugPath && isBallLaunch == false)
        {
            DrawPath();
        }
    }
    /// <summary>
    /// Unparents the ball and gives it the computed velocity; Physics.gravity is set to the same
    /// gravity the velocity was solved for, so the real flight follows the drawn arc.
    /// </summary>
    public void Launch()
    {
        if (isBallLaunch == false)
        {
            ballprefbs.transform.parent = null;
            ballprefbs.GetComponent<Rigidbody>().isKinematic = false;
            isBallLaunch = true;
            drawLines[randomIndex].SetActive(false);
            Physics.gravity = Vector3.up * gravity;
            ballprefbs.GetComponent<Rigidbody>().useGravity = true;
            ballprefbs.GetComponent<Rigidbody>().velocity = CalculateLaunchData().initialVelocity;
        }
    }
    /// <summary>
    /// Solves the throw through apex height h: rise time sqrt(-2h/g) plus fall time
    /// sqrt(2(dy-h)/g). With h=19, g=-50 and dy=0 each half is about 0.87 s, so 1.74 s in total;
    /// vertical speed is sqrt(1900)≈43.6 and a horizontal gap of 30 gives about 17.2 per second.
    /// Gravity must be negative and dy no greater than h, or the roots are of negative numbers.
    /// </summary>
    LaunchData CalculateLaunchData()
    {
        float displacementY = target[randomIndex].position.y - ballprefbs.transform.position.y;
        Vector3 displacementXZ = new Vector3(target[randomIndex].position.x - ballprefbs.transform.position.x, 0, target[randomIndex].position.z - ballprefbs.transform.position.z);
        float time = Mathf.Sqrt(-2 * h / gravity) + Mathf.Sqrt(2 * (displacementY - h) / gravity);
        Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * h);
        Vector3 velocityXZ = displacementXZ / time;

        // With negative gravity the sign term is +1, so the vertical part points up.
        return new LaunchData(velocityXZ + velocityY * -Mathf.Sign(gravity), time);
    }

    /// <summary>
    /// Draws the predicted arc as 30 straight editor debug segments, each point found from p = v·t
    /// + g·t²/2 at evenly spaced times up to timeToTarget.
    /// </summary>
    void DrawPath()
    {
        LaunchData launchData = CalculateLaunchData();
        Vector3 previousDrawPoint = ballprefbs.transform.position;

        int resolution = 30;
        for (int i = 1; i <= resolution; i++)
        {
            float simulationTime = i / (float)resolution * launchData.timeToTarget;
            Vector3 displacement = launchData.initialVelocity * simulationTime + Vector3.up * gravity * simulationTime * simulationTime / 2f;
            Vector3 drawPoint = ballprefbs.transform.position + displacement;
            Debug.DrawLine(previousDrawPoint, drawPoint, Color.green);
            previousDrawPoint = drawPoint;
        }
    }

    void resetBallAndTargetPos()
    {
        // Random.Range(0, 3) gives 0, 1 or 2, indexing target, drawLines and arrayfloat.
        randomIndex =UnityEngine.Random.Range(0, 3);

        int envIndex = PlayerPrefs.GetInt("SelectEnv");
        if (envIndex == 1)
        {
            ballprefbs = Instantiate(ballPrefabsPumpkin);
        }
        else
        {
            ballprefbs = Instantiate(ballPrefabsStone);
        }

           // Parented to the launch point and kinematic with no gravity, so the ball waits in
           // place until Launch releases it.
           ballprefbs.transform.parent = ballBackPos.transform;
              ballprefbs.GetComponent<Rigidbody>().isKinematic = true;
              ballprefbs.GetComponent<Rigidbody>().useGravity = false;    
           ballprefbs.transform.localPosition = Vector3.zero;
           ballprefbs.transform.localRotation=Quaternion.identity;
     

        // The slider shows the round's strength, and the branches below choose gravity from that
        // value.
        sliderBar.value = arrayfloat[randomIndex];

        DrawPath();

        if (sliderBar.value == 0.3f)
        {
            h = 19;
            gravity = -50;
                
        }
        else if (sliderBar.value == 0.68f)
        {
            h = 19;
            gravity = -56;
    
        }
        else if (sliderBar.value == 1f)
        {
            h = 19;
            gravity = -85;
       
       
        }
        // Only the chosen target and its guide line stay active.
        for (int i = 0; i < target.Length; i++)
        {
            target[i].gameObject.SetActive(false);
            drawLines[i].SetActive(false);
        }
        target[randomIndex].gameObject.SetActive(true);
        drawLines[randomIndex].SetActive(true);

        // Character and catapult are reset only after a shot, which also clears isBallLaunch
        // through characterIdle.
        if (isBallLaunch)
        {
            FindObjectOfType<pullBallByCataPult>().resetCharacterAndCataPultPosition();
            FindObjectOfType<CharaterScript>().characterIdle();
            chAnim.SetBool("AxeHit", false);
        }
    }

    public void playParticlesGround()
    {
        var particles = Instantiate(particlehitGround);
        particles.transform.position = target[randomIndex].position;
        particles.GetComponent<ParticleSystem>().Play();
        Destroy(particles, 1);

        popParent.SetActive(true);
        popUpMissed.gameObject.SetActive(true);
        popUpMissed.transform.position = Camera.main.WorldToScreenPoint(target[randomIndex].transform.position);
        // Invoke looks methods up by their name string, so renaming missedPointsInActive,
        // rateUsdialogBoxFunc, adsCalling or gameFailedFunc breaks these delayed calls.
        Invoke("missedPointsInActive", 1f);

        // The try counter lives in PlayerPrefs; hitTries is only a working copy, read fresh before
        // each change.
        hitTries = PlayerPrefs.GetInt("HitTries");

        // With 3 tries the first two misses go on to a new round; the third takes tries from 1 to
        // 0 and ends the run.
        if (hitTries > 1)
        {
            hitTries--;
            PlayerPrefs.SetInt("HitTries", hitTries);
            tries.text = "" + PlayerPrefs.GetInt("HitTries");
            resetBallAndTargetPos();

        }
        else
        {
            hitTries--;
            PlayerPrefs.SetInt("HitTries", hitTries);
            tries.text = "" + PlayerPrefs.GetInt("HitTries");

            // Hides the controls and shows the "Failed" label; the dialog chain begins 1.5 s
            // later.
            gameButtons.SetActive(false);
            GameObject.Find("Failed").GetComponent<Text>().enabled = true;
            Invoke("rateUsdialogBoxFunc", 1.5f);
            resetBallAndTargetPos();
        }
        chAnim.SetBool("AxeHit", false);

    }
    public void playParticlesCar()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            destructionSFXCar.Play();
        }
        print(indexforcar);
        var particles = Instantiate(particlehitCars);
        particles.transform.position = prefabsCar.position;
        particles.GetComponent<ParticleSystem>().Play();
        Destroy(particles, 1);


        popParent.SetActive(true);
        popUpPoints.gameObject.SetActive(true);

        popUpPoints.transform.position = Camera.main.WorldToScreenPoint(prefabsCar.transform.position);
        Invoke("missedPointsInActive", 1f);

        // Car types 1 and 5 give 20 points, type 2 gives 40, every other type 30; each branch also
        // refreshes currentScore, which the bonus check below reads.
        if (indexforcar == 1 || indexforcar == 5)
        {
            popUpPoints.text = "20";
            currentScore = PlayerPrefs.GetInt("CurrentScore");
            currentScore = currentScore + 20;
            PlayerPrefs.SetInt("CurrentScore", currentScore);
        }
        else if (indexforcar == 2)
        {
            popUpPoints.text = "40";
            currentScore = PlayerPrefs.GetInt("CurrentScore");
            currentScore = currentScore + 40;
            PlayerPrefs.SetInt("CurrentScore", currentScore);
        }
        else
        {
            popUpPoints.text = "30";
            currentScore = PlayerPrefs.GetInt("CurrentScore");
            currentScore = currentScore + 30;
            PlayerPrefs.SetInt("CurrentScore", currentScore);
        }

        playerScore.text = "" + PlayerPrefs.GetInt("CurrentScore");

        // A try is added only when the new total is an exact multiple of 200, e.g. 170 + 30 = 200,
        // but not 190 + 20 = 210.
        if (currentScore % 200 == 0)
        {
            hitTries = PlayerPrefs.GetInt("HitTries");
            hitTries++;
            PlayerPrefs.SetInt("HitTries", hitTries);
            tries.text = "" + PlayerPrefs.GetInt("HitTries");

        }


        // The hit car is removed and replaced before the next round is set up.
        Destroy(prefabsCar.gameObject);
        carsInstantiate();
        resetBallAndTargetPos();

        chAnim.SetBool("AxeHit", false);
    }

    public void missedPointsInActive()
    {
        popParent.SetActive(false);
        popUpMissed.gameObject.SetActive(false);
        popUpPoints.gameObject.SetActive(false);
    }

    public void rateUsdialogBoxFunc()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("GamePlaySound").GetComponent<AudioSource>().Stop();
            GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
        }
        GameObject.Find("Failed").GetComponent<Text>().enabled = false;

        // ShowRateUS starts at 1 and grows after every failed run, so the rate dialog appears on
        // the 3rd, 6th, 9th run and so on, unless NeverShow is set; otherwise the ad step follows
        // after 1 s.
        int showRateUS = PlayerPrefs.GetInt("ShowRateUS", 1);
        int neverShow = PlayerPrefs.GetInt("NeverShow", 0);
        if (neverShow == 0)
        {
            if (showRateUS % 3 == 0)
            {
                rateUsDialog.SetActive(true);
            }
            else
            {
                Invoke("adsCalling", 1f);
            }
        }
        else
        {
            Invoke("adsCalling", 1f);
        }
        showRateUS++;
        PlayerPrefs.SetInt("ShowRateUS", showRateUS);
    }

    public void neverShowRateUs()
    {
        playClick();
        PlayerPrefs.SetInt("NeverShow", 1);
        Invoke("adsCalling", 1f);
    }

    public void likeit(string url)
    {
        playClick();
        Application.OpenURL(url);
    }

    public void laterBtn()
    {
        playClick();
        Invoke("adsCalling", 1f);
    }

    /// <summary>
    /// Last links of the fail chain: interstitial first, then the fail dialog 1 s later.
    /// </summary>
    void adsCalling()
    {
        AdScript.Instance.ShowInterstitial();
        Invoke("gameFailedFunc", 1f);
    }

    public void gameFailedFunc()
    {
        gamefailDialogBox.SetActive(true);

        // HighScore holds a running total: each run's score is added to it, so a stored 150 plus a
        // 90-point run becomes 240.
        int current = PlayerPrefs.GetInt("CurrentScore");
        int high = PlayerPrefs.GetInt("HighScore", 0);
        high += current;
        PlayerPrefs.SetInt("HighScore", high);
        highScoreText.text = "" + PlayerPrefs.GetInt("HighScore");
        currentScoreText.text = "" + PlayerPrefs.GetInt("CurrentScore");
    }
    public void restartBtClick()
    {
        playClick();
        PlayerPrefs.SetInt("CurrentScore", 0);
        PlayerPrefs.SetInt("HitTries", 3);
        tries.text = "" + PlayerPrefs.GetInt("HitTries");
        playerScore.text = "" + PlayerPrefs.GetInt("CurrentScore");
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("GamePlaySound").GetComponent<AudioSource>().Play();
            GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Stop();
        }
    }

    public void homeBtnClick()
    {
        playClick();
        SceneManager.LoadScene(0);

        // LoadScene finishes at the end of the frame, so this line still runs after the call.
        AdScript.Instance.bannerView.Hide();
    }
    public void ShowRewardBasedVideoFunc()
    {
        AdScript.Instance.ShowRewardBasedVideo();
        PlayerPrefs.SetInt("CurrentScore", 0);
        // Continues with 5 tries and score 0 right after asking the ad to show.
        PlayerPrefs.SetInt("HitTries", 5);
        tries.text = "" + PlayerPrefs.GetInt("HitTries");
        playerScore.text = "" + PlayerPrefs.GetInt("CurrentScore");
        if (PlayerPrefs.GetInt("Sound",1)==1)
        {
            GameObject.Find("GamePlaySound").GetComponent<AudioSource>().Play();
            GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Stop();
        }
        gameButtons.SetActive(true);
        gamefailDialogBox.SetActive(false);
    }
    public void playClick()
    {
        if (PlayerPrefs.GetInt("Sound",1)==1)
        {
            GameObject.Find("Click").GetComponent<AudioSource>().Play();
        }
    }
}
