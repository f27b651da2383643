/*
 * Builds level 79 with a lever, a ball that cycles through red, green and blue, a wall controller
 * whose sequence is 2, 0, 1, and a dirt object that starts disabled. One lever pull at the start
 * is expected to disable the controller for about a second. After that, pulls made after 2, 1 and
 * 1 ball taps complete the level.
 */
using Game.Levels.Level079;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level079Tests
    {
        [Fact]
        public void PullingTheLeverOnTheColoursInOrderOpensTheExit()
        {
            GameObject root = Kit.Level(79);
            Level079DirtController c = Obj<Level079DirtController>(root, "Wall", 0, 0, false);
            c.levelTransform = c.transform;
            c.sequence = new[] { 2, 0, 1 };
            c.sprites2Fade = new[] { Kit.Add<SpriteRenderer>(Kit.Child(root, "Door")) };
            c.ball = Drawn<Level079Ball>(root, "Ball", -1);
            c.ball.colors = new[] { Color.red, Color.green, Color.blue };
            Obj<Level079Lever>(root, "Lever", 1, 1.132f).controller = c;
            c.dirtBehaviour = Obj<Level079Dirt>(root, "Dirt", 0, 2);
            c.dirtBehaviour.dirtSprite = Kit.Add<SpriteRenderer>(c.dirtBehaviour.gameObject);
            c.dirtBehaviour.dirtControllerBehaviour = c;
            c.dirtBehaviour.dragTarget = c.dirtBehaviour.transform;
            c.dirtBehaviour.enabled = false;
            Kit.Play(root, 79);

            c = Kit.Live<Level079DirtController>("Wall");
            Tap("Lever", 1, 0.3f);
            Assert.False(c.enabled);
            Kit.Wait(1);
            Assert.True(c.enabled);
            // Reading each ball tap as one colour step from index 0, taps of 2, 1 and 1 give index
            // 2, then 0 after wrapping past 2, then 1, which is the controller's sequence.
            int[] taps = { 2, 1, 1 };
            foreach (int n in taps)
            {
                Tap("Ball", n);
                Tap("Lever", 1, 0.45f);
            }
            Kit.Wait(0.6f);
            Kit.AssertCompleted(79);
        }
    }
}
