/*
 * Builds level 74 with three handles whose required order is Handle1, Handle0, Handle2, on a board
 * that is its own level transform. A wrong second press is expected to move the board and then
 * settle it back at the origin with the exit still closed. The full order then completes the
 * level.
 */
using Game.Levels.Level074;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level074Tests
    {
        [Fact]
        public void PressingTheHandlesInOrderOpensTheExit()
        {
            GameObject root = Kit.Level(74);
            Level074Controller c = Obj<Level074Controller>(root, "Board", 0, 0, false);
            c.levelTransform = c.transform;
            GameObject[] h = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                Level074Handle handle = Obj<Level074Handle>(c.gameObject, "Handle" + i, i - 1);
                handle.controller = c;
                h[i] = handle.gameObject;
            }
            c.sequence = new[] { h[1], h[0], h[2] };
            Kit.Play(root, 74);

            Transform board = Kit.Live<Transform>("Board");
            Tap("Handle1", 1, 0.4f);
            // Handle1 is pressed again where Handle0 is next in the sequence.
            Tap("Handle1", 1, 0.25f);
            Assert.NotEqual(Vector3.zero, board.localPosition);
            Kit.Wait(0.6f);
            Assert.Equal(Vector3.zero, board.localPosition);
            Kit.AssertExitClosed();
            // After the wrong press, the full order from its first entry still succeeds.
            Tap("Handle1", 1, 0.4f);
            Tap("Handle0", 1, 0.4f);
            Tap("Handle2", 1, 0.4f);
            Kit.AssertCompleted(74);
        }
    }
}
