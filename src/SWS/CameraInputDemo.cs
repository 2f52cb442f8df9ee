/*
 * Holds the attached splineMove paused until the Up arrow is pressed, and draws an info box at the
 * screen's right edge whenever it is not moving.
 */
using DG.Tweening;
using UnityEngine;

namespace SWS
{
  public class CameraInputDemo : MonoBehaviour
  {
    private splineMove myMove;
    public string infoText = "Welcome to this customized input example";

    private void Start()
    {
      this.myMove = this.gameObject.GetComponent<splineMove>();
      // Pausing right after StartMove keeps the walk from running until Up is pressed.
      this.myMove.StartMove();
      this.myMove.Pause();
    }

    private void Update()
    {
      // Resumes only if a tween exists, it is paused, and Up went down this frame.
      if (this.myMove.tween == null || this.myMove.tween.IsPlaying() || !Input.GetKeyDown(KeyCode.UpArrow))
        return;
      this.myMove.Resume();
    }

    private void OnGUI()
    {
      if (this.myMove.tween != null && this.myMove.tween.IsPlaying())
        return;
      GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150f, 100f), string.Empty);
      Rect screenRect = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110f, 90f);
      GUI.Label(screenRect, this.infoText);
    }

    public void ShowInformation(string text)
    {
      this.infoText = text;
    }
  }
}
