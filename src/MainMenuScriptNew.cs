/*
 * Runs the main menu: it shows the main panel, turns the sound container on or off from the stored
 * setting, and keeps just one panel visible at a time. Back buttons play a closing animation and
 * return to the main panel one second later. Escape quits the app, and other buttons open links or
 * show a rewarded ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScriptNew : MonoBehaviour
{
    public GameObject settingPanel, rateUsDialog, exitDialog, mainMenu, sounds;
    public Camera cam;

    private void Start()
    {
        // Sets timeScale back to 1 in case the menu is entered while time is frozen.
        Time.timeScale = 1;
        cam.clearFlags = CameraClearFlags.Skybox;
        int soundValue = PlayerPrefs.GetInt("Sound", 1);
        if (soundValue == 1)
        {
            sounds.SetActive(true);
        }
        else
        {
            sounds.SetActive(false);
        }
        settingPanel.SetActive(false);
        rateUsDialog.SetActive(false);
        exitDialog.SetActive(false);
        mainMenu.SetActive(true);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void playBtnClick()
    {
        playClick();
        cam.clearFlags = CameraClearFlags.SolidColor;
    }

    /// <summary>
    /// Hides all four panels and then shows the one given, which may be one of them.
    /// </summary>
    public void dialogBoxON(GameObject obj)
    {
        playClick();
        settingPanel.SetActive(false);
        rateUsDialog.SetActive(false);
        exitDialog.SetActive(false);
        mainMenu.SetActive(false);
        obj.SetActive(true);
    }
    public void BackAnim(GameObject currentDialog)
    {
        playClick();
        currentDialog.GetComponent<Animator>().SetBool("BackAnimDialog", true);
        // The 1 s delay lets the closing animation play; Invoke finds onDialog by name.
        Invoke("onDialog", 1f);
    }
    public void onDialog()
    {
        dialogBoxON(mainMenu);
    }

    public void likeit(string url)
    {
        // Stores AlreadyRated before opening the link, with no click sound.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        Application.OpenURL(url);
    }

    public void moreApps(string url)
    {
        playClick();
        Application.OpenURL(url);
    }
    public void yesExit()
    {
        playClick();
        Application.Quit();
    }
    public void exitBTnAds()
    {
        AdScript.Instance.ShowRewardBasedVideo();
    }

    public void playClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("Click").GetComponent<AudioSource>().Play();
        }
    }
}
