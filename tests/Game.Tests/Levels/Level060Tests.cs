/*
 * Builds level 60's two linked rings, which share a middle element and each start in their
 * required layout. The test rotates each ring once, then replays a fixed sequence of turns that
 * brings both back to the required layout and completes the level. It also checks that the
 * controller is disabled while a rotation runs, which is why every turn is followed by a 0.7 s
 * wait.
 */
using Game.Levels.Level060;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Level060Tests
    {
        [Fact]
        public void TurningBothRingsHomeCompletes()
        {
            var root = Kit.Level(60);
            var ctrl = Kit.Add<Level060Controller>(Kit.Child(root, "Ctrl"));
            ctrl.shadow = Kit.Add<SpriteRenderer>(Kit.Child(root, "Shadow"));
            ctrl.buttons = new Collider2D[] { Kit.Box(Kit.Child(root, "BtnA", -1, -3)), Kit.Box(Kit.Child(root, "BtnB", 1, -3)) };
            var middle = Kit.Child(ctrl.gameObject, "Middle").transform;
            var a = Ring(ctrl, "A", -1, middle);
            var b = Ring(ctrl, "B", 1, middle);
            a.linkedCircle = b;
            b.linkedCircle = a;
            ctrl.circles = new[] { a, b };
            Kit.Play(root, 60);

            var live = Kit.Live<Level060Controller>("Ctrl");
            a = Kit.Live<Level060Circle>("A");
            b = Kit.Live<Level060Circle>("B");
            // Turning both rings once takes them out of the required layout and disables the
            // controller until the turn ends.
            a.Rotate();
            b.Rotate();
            Assert.False(live.enabled);
            Kit.Wait(0.7f);
            Assert.True(live.enabled);
            // Counting the first two turns, each ring turns six times; this order is what brings
            // both back to the required layout.
            foreach (char c in "BBAAABBBAA")
            {
                (c == 'A' ? a : b).Rotate();
                Kit.Wait(0.7f);
            }
            Kit.Wait(1.1f);
            // Completion disables the ring buttons.
            Assert.False(live.buttons[0].enabled);
            Kit.AssertCompleted(60);
        }

        private static Level060Circle Ring(Level060Controller ctrl, string name, float x, Transform middle)
        {
            var ring = Kit.Add<Level060Circle>(Kit.Child(ctrl.gameObject, name, x, 0));
            var e = new Transform[4];
            e[0] = middle;
            for (int i = 1; i < 4; i++)
            {
                // Children sit at (sin, cos) of i quarter turns relative to the ring: i = 1 gives
                // (1, 0), i = 2 gives about (0, -1) and i = 3 gives (-1, 0).
                e[i] = Kit.Child(ring.gameObject, name + i, Mathf.Sin(i * Mathf.PI / 2), Mathf.Cos(i * Mathf.PI / 2)).transform;
            }
            ring.dynamicElements = e;
            // The required elements are a copy of the starting order, so each ring begins solved.
            ring.requiredElements = (Transform[])e.Clone();
            ring.middleElement = middle;
            ring.controller = ctrl;
            return ring;
        }
    }
}
