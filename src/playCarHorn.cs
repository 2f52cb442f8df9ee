using UnityEngine;

public class playCarHorn : MonoBehaviour
{
    public AudioSource playHorn , engineSound;
    // Start is called before the first frame update
    void Start()
    {
        // The first horn sounds after 0.5s, then playHornSound reschedules itself every 5s.
        Invoke("playHornSound", .5f);
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            engineSound.Play();
        }
       
    }
    public void playHornSound()
    {
        // The setting is read on every honk, so toggling sound applies from the next one.
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            playHorn.Play();
        }
        Invoke(nameof(playHornSound), 5f);
    }
}
