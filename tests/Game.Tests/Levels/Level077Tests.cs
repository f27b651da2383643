/*
 * Builds level 77's three weights at y -1.61 with required positions 2, 0 and 1. Each tap is
 * expected to lower a weight by 0.66. Weight0 gets six taps in all, Weight2 gets one and Weight1
 * none, after which the level completes once and Weight1's collider is off.
 */
using Game.Levels.Level077;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level077Tests
    {
        [Fact]
        public void WeightsAtTheirPositionsOpenTheExit()
        {
            GameObject root = Kit.Level(77);
            Level077Controller c = Obj<Level077Controller>(root, "Scale", 0, 0, false);
            c.cylinders = new Level077Weigh[3];
            int[] required = { 2, 0, 1 };
            for (int i = 0; i < 3; i++)
            {
                c.cylinders[i] = Obj<Level077Weigh>(c.gameObject, "Weight" + i, i - 1, -1.61f);
                c.cylinders[i].requiredPosition = required[i];
                c.cylinders[i].controller = c;
            }
            Kit.Play(root, 77);

            Tap("Weight0", 3, 0.6f);
            // Three taps give -1.61 - 3 × 0.66 = -3.59.
            Assert.Equal(-1.61f - 3 * 0.66f, Kit.Live<Transform>("Weight0").localPosition.y, 0.01);
            Kit.AssertExitClosed();
            Tap("Weight0", 2, 0.6f);
            // The last two clicks within the half-second move: the level completes once.
            Tap("Weight0");
            Tap("Weight2", 1, 0.6f);
            Assert.Equal(1, Played("Success"));
            Kit.AssertCompleted(77);
            Assert.False(Kit.Live<Collider2D>("Weight1").enabled);
        }
    }
}
