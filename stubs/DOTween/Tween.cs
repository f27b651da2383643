// Stand-in for the DOTween tween library (Tween, Tweener, Sequence, eases), written for this project (DOTween is not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutQuint, InExpo, OutExpo, InOutExpo, InElastic, OutElastic, InBack, OutBack, InOutBack, OutBounce }

    public enum RotateMode { Fast, FastBeyond360 }

    public enum PathType { Linear }

    public enum PathMode { Full3D }

    // A tween plays its delay, then its loops; time is advanced by DOTween from the player loop.
    public abstract class Tween
    {
        // Time sums drift by float rounding; a step this close to a boundary counts as reaching it.
        internal const float Eps = 1e-4f;
        internal object target;
        internal Sequence parent;
        internal float duration, delay, waited, elapsed, overshoot = 1.70158f;
        internal int loops = 1, done;
        internal Ease ease = Ease.OutQuad;
        internal bool alive = true, playing = true, started, complete, autoKill = true;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete;

        internal Tween(object target)
        {
            this.target = target;
            DOTween.Add(this);
        }

        internal float Full
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        // Captures the start values.
        internal abstract void Startup();

        // Shows the state at time (within one loop); atEnd applies the exact end values.
        internal abstract void Render(float time, bool atEnd);

        // Puts the start values back before a new loop or a rewind.
        internal abstract void Restart();

        internal void ResetState()
        {
            Restart();
            done = 0;
            elapsed = 0f;
            complete = false;
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // One frame of a tween that is not inside a sequence.
        internal void Step(float dt)
        {
            if (!playing || complete)
            {
                return;
            }
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay - Eps)
                {
                    return;
                }
                dt = Math.Max(0f, waited - delay);
                waited = delay;
            }
            Goto(elapsed + dt);
            if (alive && complete && autoKill)
            {
                Kill();
            }
        }

        // Moves to position p (after the delay, loops included), firing the callbacks passed on the way.
        internal void Goto(float p)
        {
            if (!started)
            {
                started = true;
                Startup();
                Call(onStart);
                if (!alive)
                {
                    return;
                }
            }
            elapsed = Math.Min(p, Full);
            while (!complete)
            {
                if (p < duration * (done + 1) - Eps)
                {
                    Render(p - duration * done, false);
                    Call(onUpdate);
                    return;
                }
                Render(duration, true);
                Call(onUpdate);
                done++;
                Call(onStepComplete);
                if (!alive)
                {
                    return;
                }
                if (loops >= 0 && done >= loops)
                {
                    complete = true;
                    playing = false;
                    Call(onComplete);
                    return;
                }
                Restart();
                if (duration <= 0f)
                {
                    return;
                }
            }
        }

        internal float Eased(float t)
        {
            float s = overshoot;
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
                case Ease.InExpo: return MathF.Pow(2f, 10f * (t - 1f));
                case Ease.OutExpo: return 1f - MathF.Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    return t < 0.5f ? 0.5f * MathF.Pow(2f, 20f * t - 10f) : 1f - 0.5f * MathF.Pow(2f, 10f - 20f * t);
                case Ease.InElastic: return -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1.075f) * 2f * MathF.PI / 0.3f);
                case Ease.OutElastic: return MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2f;
                    if (t < 1f)
                    {
                        return 0.5f * t * t * ((s + 1f) * t - s);
                    }
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2f);
            }
        }

        // Jumps to the end and fires OnComplete (not OnStart or OnStepComplete); a killed, nested or endless tween is left alone.
        public void Complete()
        {
            if (!alive || complete || parent != null || loops < 0)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            Render(duration, true);
            elapsed = Full;
            complete = true;
            playing = false;
            Call(onComplete);
            if (alive && complete && autoKill)
            {
                Kill();
            }
        }

        // Stops the tween for good without OnComplete (unless complete is true).
        internal void Kill(bool complete = false)
        {
            if (!alive || parent != null)
            {
                return;
            }
            if (complete)
            {
                Complete();
            }
            alive = false;
            playing = false;
            DOTween.Remove(this);
        }

        public void Pause()
        {
            playing = false;
        }

        public void Play()
        {
            if (alive && !complete)
            {
                playing = true;
            }
        }

        // Back to the start values and before the delay, paused (only includeDelay = true is called).
        public void Rewind(bool includeDelay = true)
        {
            if (!alive)
            {
                return;
            }
            ResetState();
            playing = false;
            waited = 0f;
        }

        public bool IsPlaying()
        {
            return alive && playing && !complete;
        }

        // Time played since the delay, loops included (only includeLoops = true is called).
        public float Elapsed(bool includeLoops = true)
        {
            return elapsed;
        }

        public CustomYieldInstruction WaitForCompletion()
        {
            return new Wait(this);
        }

        private class Wait : CustomYieldInstruction
        {
            private readonly Tween _tween;

            public Wait(Tween tween)
            {
                _tween = tween;
            }

            public override bool keepWaiting
            {
                get { return _tween.alive && !_tween.complete; }
            }
        }
    }

    // A tween of one value: setup captures the start values and returns the setter of an eased position (0 = start, 1 = end).
    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _setup;
        private Action<float> _apply;

        internal Tweener(object target, float duration, Func<Action<float>> setup) : base(target)
        {
            this.duration = duration;
            _setup = setup;
        }

        internal override void Startup()
        {
            _apply = _setup();
        }

        internal override void Render(float time, bool atEnd)
        {
            _apply(atEnd ? 1f : Eased(duration > 0f ? time / duration : 1f));
        }

        internal override void Restart()
        {
            if (started)
            {
                _apply(0f);
            }
        }
    }

    // Tweens placed on one time line; they leave the global list, so Kill(target) and IsTweening(target) do not see them.
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _tweens = new List<Tween>();
        private readonly List<float> _times = new List<float>();
        private float _lastInsert;

        internal Sequence() : base(null)
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(_lastInsert, t);
        }

        public Sequence AppendInterval(float interval)
        {
            _lastInsert = duration;
            duration += interval;
            return this;
        }

        // The nested tween's delay shifts its place and becomes the new insert time.
        private Sequence Insert(float time, Tween t)
        {
            DOTween.Remove(t);
            t.parent = this;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            _lastInsert = time + t.delay;
            t.delay = 0f;
            _tweens.Add(t);
            _times.Add(_lastInsert);
            duration = Math.Max(duration, _lastInsert + t.Full);
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Render(float time, bool atEnd)
        {
            for (int i = 0; i < _tweens.Count && alive; i++)
            {
                Tween t = _tweens[i];
                float local = time - _times[i];
                if (t.complete || (!atEnd && local < -Eps))
                {
                    continue;
                }
                t.Goto(atEnd ? t.Full : Math.Min(local, t.Full));
            }
        }

        internal override void Restart()
        {
            for (int i = _tweens.Count - 1; i >= 0; i--)
            {
                _tweens[i].ResetState();
            }
        }
    }
}
