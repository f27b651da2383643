using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    // Shared building and input steps of the tests for levels 070-096.
    public static class LevelKit070
    {
        public static T Obj<T>(GameObject parent, string name, float x = 0, float y = 0, bool box = true) where T : Component
        {
            GameObject go = Kit.Child(parent, name, x, y);
            if (box)
                Kit.Box(go);
            return Kit.Add<T>(go);
        }

        // An inventory item lying in the level.
        public static Entity Item(GameObject parent, string name, float x = 0, float y = 0)
        {
            Entity e = Obj<Entity>(parent, name, x, y);
            e.inventoryIconDrawable = Sprite.Create(name, 100, 100);
            return e;
        }

        // Picks the item up, waits for it to land in its cell and selects that cell.
        public static void Select(string item)
        {
            Entity e = Kit.Live<Entity>(item);
            Kit.Tap(e);
            Kit.Wait(2);
            Kit.Tap(UIManager.Instance.GetInventoryController().CellWithEntity(e));
        }

        public static void Tap(string name, int times = 1, float wait = 0)
        {
            for (int i = 0; i < times; i++)
            {
                Kit.Tap(Kit.Live<Transform>(name));
                Kit.Wait(wait);
            }
        }

        // Presses on the object's rim right of its centre and drags the pointer round by degrees.
        public static void Arc(GameObject go, float degrees)
        {
            Vector3 c = go.transform.position;
            EventSystem.Press(go, Screen(c + Vector3.right));
            for (int i = 1; i <= 6; i++)
            {
                float a = degrees * i / 6 * Mathf.Deg2Rad;
                EventSystem.Drag(go, Screen(c + new Vector3(Mathf.Cos(a), Mathf.Sin(a))));
                Host.Frame();
            }
            EventSystem.Release(go, Screen(c + new Vector3(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad))));
        }

        public static Vector2 Screen(Vector3 world)
        {
            return Camera.main.WorldToScreenPoint(world);
        }

        public static bool ExitOpen()
        {
            return GameManager.Instance.GetCurrentLevelController().corridor.enabled;
        }

        public static void Near(Vector3 a, Vector3 b, float tolerance = 0.05f)
        {
            Assert.True(Vector3.Distance(a, b) < tolerance, a + " is not near " + b);
        }
    }
}
