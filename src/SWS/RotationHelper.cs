/*
 * Spins the object forever about its local X axis, adding rotation degrees every duration seconds
 * at constant speed.
 */
using DG.Tweening;
using UnityEngine;

namespace SWS
{
  public class RotationHelper : MonoBehaviour
  {
    public float duration;
    public int rotation;

    private void Start()
    {
      this.transform.DORotate(new Vector3(this.rotation, 0.0f, 0.0f), this.duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
    }
  }
}
