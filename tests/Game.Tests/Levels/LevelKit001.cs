using System;
using Game.Components;
using Game.Managers;
using Game.UI.Inventory;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    // Building and input steps shared by the tests of levels 001-042.
    public static class LevelKit001
    {
        public static Vector2 Scr(Vector3 world)
        {
            return Camera.main.WorldToScreenPoint(world);
        }

        // Presses at the pivot plus the unit vector at angle a and moves the pointer round the pivot to b in <=10 degree steps.
        public static void Turn(GameObject go, float a, float b, bool release = true)
        {
            var p = go.transform.position;
            Func<float, Vector2> at = d => Scr(p + new Vector3((float)Math.Cos(d * Math.PI / 180), (float)Math.Sin(d * Math.PI / 180), 0));
            EventSystem.Press(go, at(a));
            int n = (int)Math.Ceiling(Math.Abs(b - a) / 10f);
            for (int i = 1; i <= n; i++)
            {
                EventSystem.Drag(go, at(a + (b - a) * i / n));
            }
            if (release)
            {
                EventSystem.Release(go, at(b));
            }
        }

        public static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " != " + actual);
        }

        public static Sprite Sprite()
        {
            return UnityEngine.Sprite.Create("Sprite", 64, 64);
        }

        public static SpriteRenderer Renderer(GameObject go)
        {
            var r = Kit.Add<SpriteRenderer>(go);
            r.sprite = Sprite();
            return r;
        }

        public static Entity Entity(GameObject parent, string name, float x = 0, float y = 0)
        {
            var go = Kit.Child(parent, name, x, y);
            Kit.Box(go);
            Renderer(go);
            return Kit.Add<Entity>(go);
        }

        // Taps the entity, lets it fly into the inventory and taps its cell to select it.
        public static UICell Take(string entity)
        {
            var e = Kit.Live<Entity>(entity);
            Kit.Tap(e);
            Kit.Wait(2);
            var cell = UIManager.Instance.GetInventoryController().CellWithEntity(e);
            Kit.Tap(cell);
            return cell;
        }

        // How often the sound was played since the boot.
        public static int Played(string sound)
        {
            int n = 0;
            foreach (var s in AudioManager.Instance.GetComponents<AudioSource>())
            {
                n += s.played.FindAll(c => c != null && c.name == sound).Count;
            }
            return n;
        }

        public static bool ExitOn()
        {
            return GameManager.Instance.GetCurrentLevelController().corridor.GetComponent<Collider2D>().enabled;
        }

        // The code keypad as the KeyboardLoader spawns it: keys "0"-"9", "x" (hide) and "c" (delete).
        public static KeyboardController Keypad(GameObject root, string code)
        {
            var go = Kit.Child(root, "Keypad", 0, 15);
            var kc = Kit.Add<KeyboardController>(go);
            kc.textMesh = Kit.Add<TextMesh>(Kit.Child(go, "Display"));
            kc.validPassword = code;
            foreach (var c in "0123456789xc")
            {
                var key = Kit.Child(go, "Key" + c);
                Kit.Box(key);
                var b = Kit.Add<KeyboardButton>(key);
                b.controller = kc;
                b.chr = c.ToString();
            }
            return kc;
        }

        public static void Type(string keys)
        {
            foreach (var c in keys)
            {
                Kit.Tap(Kit.Live<KeyboardButton>("Key" + c));
            }
        }
    }
}
