/*
 * Plays the assigned AudioSource only when the Sound preference is 1, its default.
 */
using UnityEngine;

public class soundFX : MonoBehaviour
{
  public AudioSource playSoundsFX;

  public void playMusicFX()
  {
    if (PlayerPrefs.GetInt("Sound", 1) != 1)
      return;
    this.playSoundsFX.Play();
  }
}
