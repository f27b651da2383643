using System.Collections.Generic;
using Game.Components;
using Game.Managers;
using Game.UI.Inventory;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Building and play steps shared by the level tests (and the inventory and hidden-object tests).
    public static class LevelKit
    {
        public static Sprite Sprite(string name = "Sprite")
        {
            return UnityEngine.Sprite.Create(name, 64, 64);
        }

        // Adds a SpriteRenderer that shows a sprite.
        public static SpriteRenderer Renderer(GameObject go)
        {
            var r = Kit.Add<SpriteRenderer>(go);
            r.sprite = Sprite();
            return r;
        }

        // A child with T, clickable through a box collider unless box is false.
        public static T Obj<T>(GameObject parent, string name, float x = 0, float y = 0, bool box = true) where T : Component
        {
            var go = Kit.Child(parent, name, x, y);
            if (box)
            {
                Kit.Box(go);
            }
            return Kit.Add<T>(go);
        }

        // A clickable child drawn by a SpriteRenderer, with T.
        public static T Drawn<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
        {
            return Kit.Add<T>(Obj<SpriteRenderer>(parent, name, x, y).gameObject);
        }

        // An inventory item lying in the level, drawn by a sprite of its name.
        public static Entity Item(GameObject parent, string name, float x = 0, float y = 0)
        {
            var e = Drawn<Entity>(parent, name, x, y);
            e.GetComponent<SpriteRenderer>().sprite = Sprite(name);
            return e;
        }

        public static List<Entity> Items(params Entity[] e)
        {
            return new List<Entity>(e);
        }

        public static GameObject Off(GameObject go)
        {
            go.SetActive(false);
            return go;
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
                var b = Obj<KeyboardButton>(go, "Key" + c);
                b.controller = kc;
                b.chr = c.ToString();
            }
            return kc;
        }

        public static GameObject Live(string name)
        {
            return Kit.Live<Transform>(name).gameObject;
        }

        public static bool On(string name)
        {
            return Live(name).activeSelf;
        }

        // Taps the named object of the running level, waiting after each tap.
        public static void Tap(string name, int times = 1, float wait = 0)
        {
            for (int i = 0; i < times; i++)
            {
                Kit.Tap(Live(name));
                Kit.Wait(wait);
            }
        }

        // Taps the items and lets them fly into the inventory.
        public static void Pick(params string[] names)
        {
            foreach (var n in names)
            {
                Kit.Tap(Live(n));
            }
            Kit.Wait(2);
        }

        // Picks the item up and taps its cell to select it.
        public static UICell Take(string item)
        {
            var e = Kit.Live<Entity>(item);
            Pick(item);
            var cell = UIManager.Instance.GetInventoryController().CellWithEntity(e);
            Kit.Tap(cell);
            return cell;
        }

        public static UICell Cell(int i)
        {
            return UIManager.Instance.GetInventoryController().cells[i];
        }

        // Selects the item in that cell and taps the target with it.
        public static void Use(int cell, string target)
        {
            Kit.Tap(Cell(cell));
            Kit.Tap(Live(target));
        }

        public static void Type(string keys)
        {
            foreach (var c in keys)
            {
                Kit.Tap(Live("Key" + c));
            }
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

        public static string LastSound()
        {
            var played = AudioManager.Instance.GetComponent<AudioSource>().played;
            return played[played.Count - 1].name;
        }

        public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.001f)
        {
            Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " != " + actual);
        }
    }
}
