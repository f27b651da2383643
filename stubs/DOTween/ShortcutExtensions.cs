// Stand-in for the DOTween tween library (the DO* shortcuts on engine objects), written for this project (DOTween is not available here).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    // Each shortcut makes a tween whose target is the receiver; start values are read when the tween starts.
    public static class ShortcutExtensions
    {
        private static Tweener To(object target, float duration, Func<Action<float>> setup)
        {
            return new Tweener(target, duration, setup);
        }

        private static float L(float a, float b, float e)
        {
            return e == 1f ? b : a + (b - a) * e;
        }

        private static Vector3 L(Vector3 a, Vector3 b, float e)
        {
            return new Vector3(L(a.x, b.x, e), L(a.y, b.y, e), L(a.z, b.z, e));
        }

        private static Vector2 L(Vector2 a, Vector2 b, float e)
        {
            return new Vector2(L(a.x, b.x, e), L(a.y, b.y, e));
        }

        private static Vector3 Add(Vector3 a, Vector3 b, float k)
        {
            return new Vector3(a.x + b.x * k, a.y + b.y * k, a.z + b.z * k);
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 s = t.position;
                return e => t.position = L(s, endValue, e);
            });
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 s = t.localPosition;
                return e => t.localPosition = L(s, endValue, e);
            });
        }

        // One axis of localPosition; the other axes keep whatever they hold at each step.
        private static Tweener LocalMoveAxis(Transform t, int axis, float endValue, float duration)
        {
            return To(t, duration, () =>
            {
                float s = t.localPosition[axis];
                return e =>
                {
                    Vector3 v = t.localPosition;
                    v[axis] = L(s, endValue, e);
                    t.localPosition = v;
                };
            });
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return LocalMoveAxis(t, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return LocalMoveAxis(t, 1, endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration)
        {
            return LocalMoveAxis(t, 2, endValue, duration);
        }

        // Fast: the shortest way per axis from the current angles; FastBeyond360: the raw difference.
        private static Vector3 RotateTo(Vector3 s, Vector3 endValue, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360)
            {
                return endValue;
            }
            return new Vector3(s.x + Mathf.DeltaAngle(s.x, endValue.x), s.y + Mathf.DeltaAngle(s.y, endValue.y), s.z + Mathf.DeltaAngle(s.z, endValue.z));
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(t, duration, () =>
            {
                Vector3 s = t.localEulerAngles;
                Vector3 d = RotateTo(s, endValue, mode);
                return e => t.localRotation = Quaternion.Euler(e == 1f ? endValue : L(s, d, e));
            });
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(t, duration, () =>
            {
                Vector3 s = t.eulerAngles;
                Vector3 d = RotateTo(s, endValue, mode);
                return e => t.rotation = Quaternion.Euler(e == 1f ? endValue : L(s, d, e));
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 s = t.localScale;
                return e => t.localScale = L(s, endValue, e);
            });
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () =>
            {
                float s = t.localScale.x;
                return e =>
                {
                    Vector3 v = t.localScale;
                    v.x = L(s, endValue, e);
                    t.localScale = v;
                };
            });
        }

        // Punches: a damped swing of vibrato half-waves past the start (back swings scaled by elasticity), ending at the start.
        private static float Punch(float e, int vibrato, float elasticity)
        {
            if (e <= 0f || e >= 1f)
            {
                return 0f;
            }
            // Here vibrato counts extra half-waves over the whole tween, whatever its length,
            // while DOTween builds its punch from waypoints whose number comes from vibrato times
            // duration, so the motion has a different shape.
            float k = Mathf.Sin(e * Mathf.PI * (vibrato + 1));
            return (k < 0f ? k * elasticity : k) * (1f - e);
        }

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return To(t, duration, () =>
            {
                Vector3 s = t.localScale;
                return e => t.localScale = Add(s, punch, Punch(e, vibrato, elasticity));
            });
        }

        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return To(t, duration, () =>
            {
                Vector3 s = t.localPosition;
                return e => t.localPosition = Add(s, punch, Punch(e, vibrato, elasticity));
            });
        }

        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return To(t, duration, () =>
            {
                Quaternion s = t.localRotation;
                Vector3 a = t.localEulerAngles;
                return e =>
                {
                    float k = Punch(e, vibrato, elasticity);
                    t.localRotation = k == 0f ? s : Quaternion.Euler(Add(a, punch, k));
                };
            });
        }

        // Random x/y offsets (UnityEngine.Random) that fade out; ends where it started.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false)
        {
            // This stub ignores vibrato, randomness and snapping and draws a new random x/y offset
            // on every update, while DOTween moves through a set of shake points whose number
            // comes from vibrato and duration.
            return To(t, duration, () =>
            {
                Vector3 s = t.localPosition;
                return e =>
                {
                    float k = e <= 0f || e >= 1f ? 0f : strength * (1f - e);
                    t.localPosition = k == 0f ? s : new Vector3(s.x + UnityEngine.Random.Range(-k, k), s.y + UnityEngine.Random.Range(-k, k), s.z);
                };
            });
        }

        // Along the polyline from the current local position through path, at constant speed.
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return To(t, duration, () =>
            {
                List<Vector3> points = new List<Vector3> { t.localPosition };
                points.AddRange(path);
                float[] at = new float[points.Count];
                for (int i = 1; i < points.Count; i++)
                {
                    Vector3 a = points[i - 1], b = points[i];
                    at[i] = at[i - 1] + MathF.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));
                }
                return e =>
                {
                    float d = Mathf.Clamp(e, 0f, 1f) * at[at.Length - 1];
                    int i = 1;
                    while (i < at.Length - 1 && at[i] < d)
                    {
                        i++;
                    }
                    if (e >= 1f || at.Length == 1)
                    {
                        t.localPosition = points[points.Count - 1];
                        return;
                    }
                    float seg = at[i] - at[i - 1];
                    t.localPosition = L(points[i - 1], points[i], seg > 0f ? (d - at[i - 1]) / seg : 1f);
                };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            return To(t, duration, () =>
            {
                Vector2 s = t.anchoredPosition;
                return e => t.anchoredPosition = L(s, endValue, e);
            });
        }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration)
        {
            return To(t, duration, () =>
            {
                Vector2 s = t.sizeDelta;
                return e => t.sizeDelta = L(s, endValue, e);
            });
        }

        // The alpha of a color property; the other channels keep whatever they hold at each step.
        private static Tweener Fade(object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float s = get().a;
                return e =>
                {
                    Color c = get();
                    c.a = L(s, endValue, e);
                    set(c);
                };
            });
        }

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            return Fade(r, () => r.color, c => r.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return Fade(g, () => g.color, c => g.color = c, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            return To(g, duration, () =>
            {
                float s = g.alpha;
                return e => g.alpha = L(s, endValue, e);
            });
        }

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            return To(r, duration, () =>
            {
                Color s = r.color;
                return e => r.color = new Color(L(s.r, endValue.r, e), L(s.g, endValue.g, e), L(s.b, endValue.b, e), L(s.a, endValue.a, e));
            });
        }

        public static void DOKill(this Component c)
        {
            // This stub has no complete argument, while DOTween's DOKill can also send the killed
            // tweens to their end.
            DOTween.Kill(c);
        }

        public static void DOComplete(this Component c)
        {
            DOTween.Complete(c);
        }
    }
}
