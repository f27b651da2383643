using System.Collections.Generic;
using Game.Components;
using Game.Managers;
using Game.UI.Inventory;
using UnityEngine;

namespace Game.Tests
{
    // Building and inventory helpers shared by the tests of levels 057-069.
    public static class LevelKit057
    {
        public static Sprite Spr(string name) { return Sprite.Create(name, 64, 64); }

        public static T Obj<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
        {
            var go = Kit.Child(parent, name, x, y);
            Kit.Box(go);
            return Kit.Add<T>(go);
        }

        public static T Sr<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
        {
            return Kit.Add<T>(Obj<SpriteRenderer>(parent, name, x, y).gameObject);
        }

        public static Entity Item(GameObject parent, string name, float x = 0, float y = 0)
        {
            var e = Sr<Entity>(parent, name, x, y);
            e.GetComponent<SpriteRenderer>().sprite = Spr(name);
            return e;
        }

        public static List<Entity> Items(params Entity[] e) { return new List<Entity>(e); }

        public static GameObject Off(GameObject go) { go.SetActive(false); return go; }

        public static GameObject Live(string name) { return Kit.Live<Transform>(name).gameObject; }

        public static UICell Cell(int i) { return UIManager.Instance.GetInventoryController().cells[i]; }

        public static void Pick(string name) { Kit.Tap(Live(name)); Kit.Wait(2); }

        public static void Use(int cell, string target) { Kit.Tap(Cell(cell)); Kit.Tap(Live(target)); }

        public static void Taps(string name, int n, float wait)
        {
            for (int i = 0; i < n; i++) { Kit.Tap(Live(name)); Kit.Wait(wait); }
        }
    }
}
