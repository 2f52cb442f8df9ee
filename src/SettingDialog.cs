/*
 * Shows a sound toggle whose two buttons and a sounds object follow the Sound preference, where 1
 * (the default) means on, and flips that preference on click.
 */
using UnityEngine;

public class SettingDialog : MonoBehaviour
{
  public GameObject soundON;
  public GameObject soundOFF;
  public GameObject sounds;

  private void Start()
  {
    Time.timeScale = 1f;
    print("Pause Dialog");
    int soundValue = PlayerPrefs.GetInt("Sound", 1);
    print("Sound Num = " + soundValue);
    if (soundValue == 1)
    {
      // With sound on, the soundOFF object is the visible one and soundON is hidden; the reverse
      // when off.
      this.soundON.SetActive(false);
      this.soundOFF.SetActive(true);
      print("Sound ON");
      this.sounds.SetActive(true);
    }
    else
    {
      this.soundOFF.SetActive(false);
      this.soundON.SetActive(true);
      print("Sound OFF");
      this.sounds.SetActive(false);
    }
  }

  public void soundON_OFFClick()
  {
    // Logs the state before the toggle, so it reports the old setting.
    this.playClick();
    if (PlayerPrefs.GetInt("Sound", 1) == 1)
    {
      this.sounds.SetActive(false);
      this.soundOFF.SetActive(false);
      this.soundON.SetActive(true);
      PlayerPrefs.SetInt("Sound", 0);
      print("Sound OFF");
    }
    else
    {
      PlayerPrefs.SetInt("Sound", 1);
      print("Sound ON");
      this.sounds.SetActive(true);
      this.soundON.SetActive(false);
      this.soundOFF.SetActive(true);
    }
  }

  private void playClick()
  {
    if (PlayerPrefs.GetInt("Sound", 1) == 1)
      print("Sound is wroking.");
    else
      print("Sound is Off");
  }
}
