// Stand-in for DOTween (DG.Tweening): tweens that advance every frame while playing, the rotation
// shortcut and the two settings that the waypoint demo calls. Only linear easing is done.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public enum RotateMode { LocalAxisAdd }

    public class Tween
    {
        static readonly List<Tween> playing = new List<Tween>();
        readonly Component target;
        readonly float duration;
        readonly Action<float> apply;
        float position;
        internal int loops = 1;
        internal bool isPlaying = true;

        /// <summary>apply places the target at a time into the tween.</summary>
        internal Tween(Component target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            playing.Add(this);
        }

        public bool IsPlaying() => isPlaying;

        /// <summary>The whole length with its loops; infinite loops last for ever.</summary>
        public float Duration() => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Time into the tween; setting it moves the target there at once.</summary>
        public float fullPosition
        {
            get => position;
            set
            {
                position = Mathf.Clamp(value, 0f, Duration());
                apply(position);
            }
        }

        internal static void UpdateAll()
        {
            playing.RemoveAll(t => t.target.gameObject.destroyed);
            foreach (Tween t in playing.ToArray())
                if (t.isPlaying)
                {
                    t.fullPosition = t.position + Time.deltaTime;
                    t.isPlaying = t.position < t.Duration();
                }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Component target, float duration, Action<float> apply) : base(target, duration, apply) { }
    }

    public static class ShortcutExtensions
    {
        /// <summary>LocalAxisAdd: turns by endValue degrees about the local axes over duration, on from there in each loop.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion start = target.localRotation;
            return new Tweener(target, duration, time => target.localRotation = start * Quaternion.Euler(endValue * (time / duration)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }
}
