// Stand-in for the DOTween tween library (DOTween statics and tween settings), written for this project (DOTween is not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    // Keeps the live tweens, advances them after Update each frame and drops them all when the host resets.
    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static DOTween()
        {
            Host.onLateUpdate += Update;
            Host.onReset += Clear;
        }

        // Optional: the player loop hook is made on first use anyway.
        public static void Init()
        {
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        // Kills the tweens made on target without OnComplete (complete = true completes them first).
        public static void Kill(object target, bool complete = false)
        {
            Of(target).ForEach(t => t.Kill(complete));
        }

        public static void Complete(object target)
        {
            Of(target).ForEach(t => t.Complete());
        }

        // True while a tween made on target lives, delayed and paused ones included.
        public static bool IsTweening(object target)
        {
            return Of(target).Count > 0;
        }

        internal static void Add(Tween t)
        {
            _tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            _tweens.Remove(t);
        }

        private static List<Tween> Of(object target)
        {
            return _tweens.FindAll(t => t.target != null && t.target == target);
        }

        private static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in _tweens.ToArray())
            {
                if (!t.alive)
                {
                    continue;
                }
                try
                {
                    t.Step(dt);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.Kill();
                }
            }
        }

        private static void Clear()
        {
            foreach (Tween t in _tweens)
            {
                t.alive = false;
            }
            _tweens.Clear();
        }
    }

    // Settings; each returns the tween so calls chain in any order.
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.ease = ease;
            t.overshoot = overshoot;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // -1 loops forever (restarting each loop).
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
        {
            t.autoKill = autoKill;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
