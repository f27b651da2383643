/*
 * Builds level 82 with a wheel collider, a room as level transform and the code 0, 1, 0. A wrong
 * first turn is expected to disable the wheel's collider for a while. Turns of 90, -90 and 90 then
 * complete the level.
 */
using Game.Levels.Level082;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level082Tests
    {
        [Fact]
        public void TurningTheWheelInTheCodeOrderOpensTheExit()
        {
            GameObject root = Kit.Level(82);
            Level082Wheel w = Obj<Level082Wheel>(root, "Wheel", 0, 0, false);
            Kit.Add<CircleCollider2D>(w.gameObject).radius = 1.5f;
            w.levelTransform = Kit.Child(root, "Room").transform;
            w.sequence = new byte[] { 0, 1, 0 };
            Kit.Play(root, 82);

            GameObject wheel = Live("Wheel");
            Kit.Turn(wheel, 0, -90);
            Kit.Wait(0.7f);
            Assert.False(wheel.GetComponent<Collider2D>().enabled);
            Kit.Wait(1);
            Assert.True(wheel.GetComponent<Collider2D>().enabled);
            // These turns match the code 0, 1, 0 by pairing 0 with +90 and 1 with -90, so the
            // opening -90 turn did not match the code's first entry.
            float[] turns = { 90, -90, 90 };
            foreach (float a in turns)
            {
                Kit.Turn(wheel, 0, a);
                Kit.Wait(0.7f);
            }
            Kit.AssertCompleted(82);
        }
    }
}
