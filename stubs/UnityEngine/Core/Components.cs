// Stand-in for Unity's built-in components and assets (Camera, 2D colliders, renderers, sprites, materials, animator, particles, audio,
// Canvas, CanvasGroup), Gizmos and the inspector attributes, written for this project (Unity is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // An orthographic camera looking along +z from its transform position.
    public class Camera : Behaviour
    {
        float? _aspect;
        Matrix4x4? _projection;
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // Any active and enabled camera counts here, while Unity's Camera.main only
                // returns an enabled camera tagged MainCamera.
                foreach (Camera c in Host.cameras)
                    if (c.isActiveAndEnabled) return c;
                return null;
            }
        }

        public float aspect { get { return _aspect ?? (float)Screen.width / Screen.height; } set { _aspect = value; } }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                float h = orthographicSize, w = h * aspect;
                return _projection ?? Matrix4x4.Ortho(-w, w, -h, h, 0.3f, 1000f);
            }
            set { _projection = value; }
        }

        /// <summary>
        /// This stub always uses orthographic math and ignores the camera's rotation and the
        /// orthographic flag, while Unity applies the camera's full transform and a perspective
        /// projection when orthographic is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(((p.x - c.x) / w + 1) / 2, ((p.y - c.y) / h + 1) / 2, p.z - c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    // World shape: a parallelogram (centre c, half axes u, v) or a circle (centre c, radius r) in the xy plane.
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract void Shape(out Vector2 c, out Vector2 u, out Vector2 v, out float r);

        // A disabled or inactive collider is not in the physics world, so it contains nothing.
        public bool OverlapPoint(Vector2 p)
        {
            if (!isActiveAndEnabled) return false;
            Shape(out Vector2 c, out Vector2 u, out Vector2 v, out float r);
            if (r >= 0) return (p - c).sqrMagnitude <= r * r;
            return Local(p - c, u, v, out float a, out float b) && Math.Abs(a) <= 1.0001f && Math.Abs(b) <= 1.0001f;
        }

        // Coordinates (a, b) of d in the basis (u, v).
        static bool Local(Vector2 d, Vector2 u, Vector2 v, out float a, out float b)
        {
            float det = u.x * v.y - u.y * v.x;
            a = b = 0;
            if (Math.Abs(det) < 1e-12f) return false;
            a = (d.x * v.y - d.y * v.x) / det;
            b = (u.x * d.y - u.y * d.x) / det;
            return true;
        }

        internal static bool Overlap(Collider2D x, Collider2D y)
        {
            x.Shape(out Vector2 c1, out Vector2 u1, out Vector2 v1, out float r1);
            y.Shape(out Vector2 c2, out Vector2 u2, out Vector2 v2, out float r2);
            if (r1 >= 0 && r2 >= 0) return (c1 - c2).magnitude <= r1 + r2;
            if (r1 >= 0) return CircleBox(c1, r1, c2, u2, v2);
            if (r2 >= 0) return CircleBox(c2, r2, c1, u1, v1);
            foreach (Vector2 axis in new[] { Perp(u1), Perp(v1), Perp(u2), Perp(v2) })
            {
                float d = Math.Abs(Vector2.Dot(c2 - c1, axis));
                float e = Math.Abs(Vector2.Dot(u1, axis)) + Math.Abs(Vector2.Dot(v1, axis)) + Math.Abs(Vector2.Dot(u2, axis)) + Math.Abs(Vector2.Dot(v2, axis));
                if (d > e) return false;
            }
            return true;
        }

        static Vector2 Perp(Vector2 a) => new Vector2(-a.y, a.x);

        static bool CircleBox(Vector2 cc, float r, Vector2 c, Vector2 u, Vector2 v)
        {
            if (!Local(cc - c, u, v, out float a, out float b)) return false;
            Vector2 nearest = c + u * Mathf.Clamp(a, -1, 1) + v * Mathf.Clamp(b, -1, 1);
            return (cc - nearest).sqrMagnitude <= r * r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override void Shape(out Vector2 c, out Vector2 u, out Vector2 v, out float r)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            c = m.MultiplyPoint3x4(offset);
            u = m.MultiplyVector(new Vector3(size.x / 2, 0, 0));
            v = m.MultiplyVector(new Vector3(0, size.y / 2, 0));
            r = -1;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void Shape(out Vector2 c, out Vector2 u, out Vector2 v, out float r)
        {
            c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            u = v = Vector2.zero;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material _material;
        MaterialPropertyBlock _block;
        /// <summary>
        /// Starts as a new empty Material here, with no sharedMaterial behind it, while Unity's
        /// renderer.material returns a per-renderer copy of the shared material.
        /// </summary>
        public Material material => _material ?? (_material = new Material());
        public void GetPropertyBlock(MaterialPropertyBlock dest) => dest.CopyFrom(_block);
        public void SetPropertyBlock(MaterialPropertyBlock block) { _block = new MaterialPropertyBlock(); _block.CopyFrom(block); }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = Vector2.one;
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    // Records the triggers set.
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    // Records that it was played.
    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// Nothing here sets isPlaying back to false, while Unity stops a non-looping system once
        /// its particles are gone.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip(string name) { this.name = name; }
    }

    // Records the clips played; a clip plays for its length (forever when looping).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public readonly List<AudioClip> played = new List<AudioClip>();
        bool _playing;
        float _start;
        /// <summary>
        /// Pitch is ignored and Time.time, which follows timeScale, measures the length, while
        /// Unity plays a clip on the audio clock at pitch speed, so the two differ when pitch is
        /// not 1 or timeScale changes.
        /// </summary>
        public bool isPlaying => _playing && clip != null && (loop || Time.time < _start + clip.length);
        public void Play() { _playing = true; _start = Time.time; played.Add(clip); }
        public void Stop() => _playing = false;
        public void PlayOneShot(AudioClip c, float volumeScale) => played.Add(c);
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Rect rect;
        public Texture2D texture;

        // A sprite of w x h pixels on its own texture.
        public static Sprite Create(string name, float w, float h)
            => new Sprite { name = name, texture = new Texture2D { name = name }, rect = new Rect(0, 0, w, h) };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public void SetFloat(string key, float value) => _values[key] = value;
        public float GetFloat(string key) => _values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public void SetTextureOffset(string key, Vector2 value) => _values[key + "_ST"] = value;
        public Vector2 GetTextureOffset(string key) => _values.TryGetValue(key + "_ST", out object v) && v is Vector2 o ? o : Vector2.zero;
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public void SetFloat(string key, float value) => _values[key] = value;
        public float GetFloat(string key) => _values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public void SetTexture(string key, Texture value) => _values[key] = value;
        public Texture GetTexture(string key) => _values.TryGetValue(key, out object v) ? v as Texture : null;
        internal void CopyFrom(MaterialPropertyBlock b)
        {
            _values.Clear();
            if (b != null) foreach (var kv in b._values) _values[kv.Key] = kv.Value;
        }
    }

    // The root canvas is a screen-space overlay: Screen.width x Screen.height, centred on the screen, in pixels.
    public class Canvas : Behaviour
    {
        internal override void OnAdded()
        {
            for (Transform t = transform._parent; (object)t != null; t = t._parent)
                if (t.gameObject.GetComponent(typeof(Canvas)) != null) return;
            RectTransform rt = (RectTransform)transform;
            // Size and position are set once, when the component is added, while Unity keeps a
            // root overlay canvas matched to the screen as the screen size changes.
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            rt.localScale = Vector3.one;
            rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    // Editor-only drawing: does nothing here.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
