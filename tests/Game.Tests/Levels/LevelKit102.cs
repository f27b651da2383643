using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Tests
{
    // Building, sound and one-press stroke helpers shared by the tests of levels 102-110.
    public static class LevelKit102
    {
        public static T Obj<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
        {
            var go = Kit.Child(parent, name, x, y);
            Kit.Add<SpriteRenderer>(go);
            Kit.Box(go);
            return Kit.Add<T>(go);
        }

        public static SpriteRenderer Sr(GameObject parent, string name, float x = 0, float y = 0)
        {
            return Kit.Add<SpriteRenderer>(Kit.Child(parent, name, x, y));
        }

        public static bool On(string name) { return Kit.Live<Transform>(name).gameObject.activeSelf; }

        public static GameObject Off(GameObject go) { go.SetActive(false); return go; }

        public static Sprite Spr(string name) { return Sprite.Create(name, 64, 64); }

        public static string Sound()
        {
            var played = AudioManager.Instance.GetComponent<AudioSource>().played;
            return played[played.Count - 1].name;
        }

        static Vector2 Scr(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

        static Vector2 _at;

        // One press on go at the first world point, dragged through the others; released there when asked.
        public static void Stroke(GameObject go, bool release, params Vector3[] points)
        {
            EventSystem.Press(go, _at = Scr(points[0]));
            Host.Frame();
            for (int i = 1; i < points.Length; i++)
            {
                for (int s = 1; s <= 5; s++)
                {
                    EventSystem.Drag(go, _at = Scr(Vector3.Lerp(points[i - 1], points[i], s / 5f)));
                    Host.Frame();
                }
            }
            if (release)
            {
                Lift(go);
            }
        }

        public static void Lift(GameObject go)
        {
            EventSystem.Release(go, _at);
            Host.Frame();
        }
    }
}
