/*
 * Pause menu controls: a sound toggle stored in PlayerPrefs "Sound", plus restart, home and quit
 * buttons. The toggle turns the sounds container on or off and swaps the two button images. While
 * sound is on, soundOFF is shown, offering to turn it off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseDialog : MonoBehaviour
{
    public GameObject soundON, soundOFF, sounds;

    void Start()
    {
        Time.timeScale = 1;
        int soundValue = PlayerPrefs.GetInt("Sound", 1);
        if (soundValue == 1)
        {
            soundON.SetActive(false);
            soundOFF.SetActive(true);
            sounds.SetActive(true);
        }
        else
        {
            soundOFF.SetActive(false);
            soundON.SetActive(true);
            sounds.SetActive(false);
        }
    }
    /// <summary>
    /// Reads the stored value, not the shown button, to decide which way to switch.
    /// </summary>
    public void soundON_OFFClick()
    {
        playClick();
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            sounds.SetActive(false);
            soundOFF.SetActive(false);
            soundON.SetActive(true);
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 1);
            sounds.SetActive(true);
            soundON.SetActive(false);
            soundOFF.SetActive(true);
        }
    }

    public void restartBTn()
    {
        playClick();
        // Build index 1 is the game scene that restart reloads; index 0 is the one home loads.
        SceneManager.LoadScene(1);
    }
    public void homeBtnClick()
    {
        playClick();
        SceneManager.LoadScene(0);
    }

    public void exitBtn()
    {
        playClick();
        Application.Quit();
    }
    void playClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("Click").GetComponent<AudioSource>().Play();
        }
    }
}
