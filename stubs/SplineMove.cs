// Stand-in for the Simple Waypoint System's mover (SWS.splineMove): moves its object along straight
// lines between waypoints at speed units a second, as a tween, facing along the path.
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        /// <summary>The path, in world positions (the stand-in's own plain field).</summary>
        public Vector3[] waypoints;
        public float speed = 5f;
        public Tweener tween;

        public void StartMove()
        {
            float length = 0f;
            for (int i = 1; i < waypoints.Length; i++)
                length += (waypoints[i] - waypoints[i - 1]).magnitude;
            tween = new Tweener(this, length / speed, Place);
            Place(0f);
        }

        public void Pause() => tween.isPlaying = false;

        public void Resume() => tween.isPlaying = true;

        void Place(float time)
        {
            float distance = time * speed;
            for (int i = 1; i < waypoints.Length; i++)
            {
                Vector3 leg = waypoints[i] - waypoints[i - 1];
                float length = leg.magnitude;
                if (distance <= length || i == waypoints.Length - 1)
                {
                    transform.position = waypoints[i - 1] + leg * (Mathf.Clamp(distance, 0f, length) / length);
                    transform.rotation = Quaternion.Euler(-(float)System.Math.Asin(leg.y / length) / Mathf.Deg2Rad,
                        (float)System.Math.Atan2(leg.x, leg.z) / Mathf.Deg2Rad, 0f);
                    return;
                }
                distance -= length;
            }
        }
    }
}
