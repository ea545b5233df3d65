// Stand-in for DOTween (DG.Tweening): the scale tween that the popups use, run frame by frame
// by the host, on scaled time or, with SetUpdate(true), unscaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack }

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        readonly Transform target;
        readonly Vector3 from, to;
        readonly float duration;
        float delay, elapsed;
        /// <summary>
        /// Left unset, the ease here is Linear; DOTween's default ease is OutQuad.
        /// </summary>
        Ease ease;
        bool independentUpdate;

        internal Tweener(Transform target, Vector3 to, float duration)
        {
            this.target = target;
            // The start scale is read when the tween is made; DOTween reads it once any delay has
            // passed.
            from = target.localScale;
            this.to = to;
            this.duration = duration;
            running.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { independentUpdate = isIndependentUpdate; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }

        internal static void UpdateAll()
        {
            foreach (var tween in running.ToList()) tween.Update();
        }

        void Update()
        {
            elapsed += independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            if (elapsed < delay) return;
            float t = Math.Min((elapsed - delay) / duration, 1);
            if (ease == Ease.OutBack)
            {
                const float s = 1.70158f;
                t -= 1;
                t = t * t * ((s + 1) * t + s) + 1;
            }
            target.localScale = from + (to - from) * t;
            if (elapsed >= delay + duration) running.Remove(this);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => new Tweener(target, endValue, duration);
    }
}
