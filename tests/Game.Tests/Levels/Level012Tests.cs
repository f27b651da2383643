using Game.Levels.Level012;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level012Tests
    {
        [Fact]
        public void PlacedItemsLetTheBallStrikeTheLock()
        {
            // Builds level 12 with two items that must be placed in order and a ball tied to the
            // last one. It checks that the order is enforced, and that the ball, tapped after both
            // items are placed, fades the lock and solves the level.
            var root = Kit.Level(12);
            Level012Item prev = null;
            // Each item requires the one before it. Item0 has no requirement, Item1 requires
            // Item0, and the ball is given Item1.
            for (int i = 0; i < 2; i++)
            {
                var item = Drawn<Level012Item>(root, "Item" + i, -3 + i, -3);
                item.requirement = prev;
                item.targetPosition = new Vector3(i, 1, 0);
                prev = item;
            }
            var ball = Obj<Level012Ball>(root, "Ball", 0, 2);
            ball.item = prev;
            var shine = Kit.Child(ball.gameObject, "Shine");
            ball.shine = Renderer(shine);
            ball.shine.color = new Color(1, 1, 1, 0);
            shine.SetActive(false);
            ball.lighting = Kit.Child(root, "Lighting");
            ball.lockRenderer = Renderer(Kit.Child(root, "Lock", 0, -1));
            ball.lightingPositions = new Vector3[4];
            ball.lightingRotations = new Vector3[4];
            Kit.Play(root, 12);

            Tap("Item1");
            Assert.Equal(1, Played("Error"));
            // Item1 was built at x -3 + 1 = -2, so a refused tap leaves it where it started.
            Assert.Equal(-2f, Kit.Live<Transform>("Item1").localPosition.x, 3);

            Tap("Item0");
            Kit.Wait(1.1f);
            Tap("Item1");
            Kit.Wait(1.1f);
            Tap("Ball");
            Kit.Wait(3);
            Assert.Equal(0f, Kit.Live<SpriteRenderer>("Lock").color.a, 3);
            Kit.AssertCompleted(12);
        }
    }
}
