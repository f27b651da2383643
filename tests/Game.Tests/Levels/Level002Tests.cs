/*
 * Builds a level 2 chain that drags only vertically between local y -2 and 0. It then checks that
 * a half pull springs back without effect, and that a full pull solves the level.
 */
using Game.Behaviours;
using Game.Levels.Level002;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level002Tests
    {
        [Fact]
        public void PullingTheChainDownOpensTheDoor()
        {
            var root = Kit.Level(2);
            var chain = Obj<Level002Chain>(root, "Chain");
            chain.dragTarget = chain.transform;
            chain.dragDirection = DragBehaviour.Direction.Vertical;
            chain.verticalLimits = new Vector2(-2, 0);
            Kit.Play(root, 2);

            var live = Kit.Live<Level002Chain>("Chain");
            // This is half the travel: after the wait the chain is back at y 0, still enabled, and
            // the exit stays shut.
            Kit.Drag(live.gameObject, new Vector3(0, -1, 0));
            Kit.Wait(1.2f);
            Assert.True(live.enabled);
            Assert.Equal(0f, live.transform.localPosition.y, 3);
            Kit.AssertExitClosed();

            // Dragging to the lower limit, -2, turns the chain off at once.
            Kit.Drag(live.gameObject, new Vector3(0, -2, 0));
            Assert.False(live.enabled);
            Kit.Wait(1.1f);
            Kit.AssertCompleted(2);
        }
    }
}
