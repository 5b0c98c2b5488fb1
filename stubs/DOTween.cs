// Stand-in for DOTween (DG.Tweening), written for this project from its callers: not DOTween's
// code. A tween moves localPosition.x to its end value in even steps of scaled time, frame by frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal class Tween
        {
            public Transform target;
            public float from;
            public float to;
            public float duration;
            public float elapsed;
        }

        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Unlike DOTween, snapping is ignored and the motion is linear, not DOTween's default
        /// ease.
        /// </summary>
        public static void DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            tweens.Add(new Tween { target = target, from = target.localPosition.x, to = endValue, duration = duration });
        }

        /// <summary>
        /// The complete argument is ignored; DOTween would finish the tweens first when it is true.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            tweens.RemoveAll(tween => tween.target == target);
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed = Math.Min(tween.elapsed + deltaTime, tween.duration);
                Vector3 position = tween.target.localPosition;
                position.x = tween.duration > 0 ? tween.from + (tween.to - tween.from) * tween.elapsed / tween.duration : tween.to;
                tween.target.localPosition = position;
                if (tween.elapsed >= tween.duration)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
