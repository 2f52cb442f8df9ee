/*
 * Lets the arrow keys scrub a paused splineMove tween forward and back. It drives an Animator
 * Speed parameter and turns the object around while moving backward.
 */
using DG.Tweening;
using UnityEngine;

namespace SWS
{
  public class PathInputDemo : MonoBehaviour
  {
    public float progress;
    private splineMove move;
    private Animator animator;
    public float speedMultiplier = 10f;

    private void Start()
    {
      this.animator = this.GetComponent<Animator>();
      this.move = this.GetComponent<splineMove>();
      this.move.StartMove();
      this.move.Pause();
      this.progress = 0.0f;
    }

    private void Update()
    {
      // progress counts tween seconds; at the default multiplier 10 it moves 10 × 0.1 = 1 tween
      // second per real second held, clamped to 0..duration.
      float speedFactor = this.speedMultiplier / 100f;
      float duration = this.move.tween.Duration();
      if (Input.GetKey("right"))
      {
        this.progress += Time.deltaTime * 10f * speedFactor;
        this.progress = Mathf.Clamp(this.progress, 0.0f, duration);
        this.move.tween.fullPosition = this.progress;
      }
      if (Input.GetKey("left"))
      {
        this.progress -= Time.deltaTime * 10f * speedFactor;
        this.progress = Mathf.Clamp(this.progress, 0.0f, duration);
        this.move.tween.fullPosition = this.progress;
      }
      // Speed gets the walker's speed only while a key is held and progress is strictly between
      // the ends; at 0 or at duration it falls to 0.
      if (Input.GetKey("right") || Input.GetKey("left"))
      {
        if (this.progress != 0.0f && this.progress != duration)
        {
          this.animator.SetFloat("Speed", this.move.speed);
          return;
        }
      }
      this.animator.SetFloat("Speed", 0.0f);
    }

    private void LateUpdate()
    {
      if (!Input.GetKey("left"))
        return;
      Vector3 localEulerAngles = this.transform.localEulerAngles;
      localEulerAngles.y += 180f;
      this.transform.localEulerAngles = localEulerAngles;
    }
  }
}
