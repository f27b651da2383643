/*
 * Places two draggable picture pieces for level 39, each starting tilted 30° below the picture. It
 * checks that only a drop close enough to a piece's required position counts as placed, and that a
 * placed piece snaps to that position and loses its collider. Placing both pieces completes the
 * level.
 */
using Game.Behaviours;
using Game.Levels.Level039;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level039Tests
    {
        [Fact]
        public void PiecesDroppedOnTheirPlacesCompleteThePicture()
        {
            var root = Kit.Level(39);
            var controller = Kit.Add<Level039Controller>(Kit.Child(root, "Picture"));
            controller.parts = new Level039PicturePart[2];
            for (int i = 0; i < 2; i++)
            {
                var go = Kit.Child(root, "Piece" + i, i * 4 - 2, -3);
                go.transform.localEulerAngles = new Vector3(0, 0, 30);
                Kit.Box(go);
                var p = controller.parts[i] = Kit.Add<Level039PicturePart>(go);
                p.dragTarget = go.transform;
                p.dragDirection = DragBehaviour.Direction.Both;
                p.horizontalLimits = p.verticalLimits = new Vector2(-4, 4);
                // Required positions are (-0.5, 1) for Piece0 and (0.5, 1) for Piece1.
                p.requiredPosition = new Vector3(i - 0.5f, 1, 0);
                p.controller = controller;
            }
            Kit.Play(root, 39);

            var a = Kit.Live<Level039PicturePart>("Piece0");
            // This drop is 1.5 below Piece0's target, so the piece is not placed and stays where
            // it was dropped.
            Kit.Drag(a.gameObject, new Vector3(-0.5f, -0.5f, 0));
            Assert.False(a.Placed());
            Near(new Vector3(-0.5f, -0.5f, 0), a.transform.localPosition);

            // This drop is 0.2 off the target on each axis, which is close enough to place the
            // piece.
            Kit.Drag(a.gameObject, new Vector3(-0.3f, 0.8f, 0));
            var b = Kit.Live<Level039PicturePart>("Piece1");
            // Piece1 is dropped 0.5 too high and is expected to snap down to y = 1.
            Kit.Drag(b.gameObject, new Vector3(0.5f, 1.5f, 0));
            Kit.Wait(0.6f);
            Assert.True(a.Placed());
            Assert.False(b.GetComponent<Collider2D>().enabled);
            Near(new Vector3(0.5f, 1, 0), b.transform.localPosition);
            Kit.AssertCompleted(39);
        }
    }
}
