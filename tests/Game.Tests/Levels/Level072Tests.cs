/*
 * Builds level 72's two circles and two groups: group 0 lists circle 0, and group 1 lists circles
 * 0 and 1. It checks the rotation values the live controller reports. Both circles start at 4, and
 * two turns leave circle 0 at 6 and circle 1 at 0. After a group switch, one more turn completes
 * the level.
 */
using Game.Levels.Level072;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level072Tests
    {
        [Fact]
        public void TurningTheGroupsBackToZeroOpensTheExit()
        {
            GameObject root = Kit.Level(72);
            Level072Controller c = Obj<Level072Controller>(root, "Puzzle", 0, 0, false);
            c.switchGroupButton = Kit.Child(c.gameObject, "Switch").transform;
            c.rotateButton = Kit.Child(c.gameObject, "Rotate").transform;
            c.circles = new Level072Controller.Circle[2];
            for (int i = 0; i < 2; i++)
            {
                SpriteRenderer r = Obj<SpriteRenderer>(c.gameObject, "Circle" + i, i, 0, false);
                c.circles[i] = new Level072Controller.Circle { circle = r.transform, circleRenderer = r };
            }
            c.groups = new[] { Group(0, 2), Group(0, 2, 1, 4) };
            Kit.Play(root, 72);

            // From here c is the live controller, and the object built above is only the setup.
            c = Kit.Live<Level072Controller>("Puzzle");
            Assert.Equal(4, c.circles[0].rotation);
            Assert.Equal(4, c.circles[1].rotation);
            c.Rotate(false);
            c.Rotate(false);
            Kit.Wait(0.6f);
            Assert.Equal(6, c.circles[0].rotation);
            Assert.Equal(0, c.circles[1].rotation);
            // Rotation 6 at 270 degrees gives 45 degrees per rotation unit (6 × 45 = 270).
            Assert.Equal(270, c.circles[0].circle.localEulerAngles.z, 0.1);
            c.SwitchGroup(false);
            Kit.Wait(0.3f);
            c.Rotate(false);
            Kit.Wait(2);
            Kit.AssertCompleted(72);
        }

        /// <summary>
        /// Reads the arguments as (circle ID, angle step) pairs, so Group(0, 2, 1, 4) gives circle
        /// 0 with step 2 and circle 1 with step 4. An odd count drops the last value, because
        /// v.Length / 2 rounds down.
        /// </summary>
        static Level072Controller.Group Group(params int[] v)
        {
            Level072Controller.Group g = new Level072Controller.Group { items = new Level072Controller.Item[v.Length / 2] };
            for (int i = 0; i < g.items.Length; i++)
                g.items[i] = new Level072Controller.Item { circleID = v[2 * i], angleStep = v[2 * i + 1] };
            return g;
        }
    }
}
