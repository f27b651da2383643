using Game.Behaviours;
using Game.Levels.Level013;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level013Tests
    {
        [Fact]
        public void BoardDraggedToItsEndLocksInPlace()
        {
            // Builds level 13 with a board that slides horizontally inside a frame. A partial
            // slide leaves the board where it was dropped. Reaching the left end moves it to its
            // target point, turns the frame's collider off and makes later drags do nothing.
            var root = Kit.Level(13);
            var frame = Kit.Child(root, "Frame");
            var board = Obj<Level013Board>(frame, "Board");
            board.parentCollider = Kit.Box(frame, 4, 4);
            board.dragTarget = board.transform;
            board.dragDirection = DragBehaviour.Direction.Horizontal;
            board.horizontalLimits = new Vector2(-2, 0);
            board.requiredPosition = DragBehaviour.Position.Left;
            board.targetX = -3;
            board.targetY = 1;
            Kit.Play(root, 13);

            var live = Kit.Live<Level013Board>("Board");
            Kit.Drag(live.gameObject, new Vector3(-1, 0, 0));
            Kit.Wait(0.4f);
            Near(new Vector3(-1, 0, 0), live.transform.localPosition);
            Assert.True(live.parentCollider.enabled);

            // The pointer goes past the -2 limit. The board ends at targetX -3, targetY 1, not at
            // the limit itself.
            Kit.Drag(live.gameObject, new Vector3(-3, 0, 0));
            Kit.Wait(0.4f);
            Near(new Vector3(-3, 1, 0), live.transform.localPosition);
            Assert.False(live.parentCollider.enabled);
            Kit.Drag(live.gameObject, new Vector3(0, 1, 0));
            Near(new Vector3(-3, 1, 0), live.transform.localPosition);
            Kit.AssertExitClosed();
        }
    }
}
