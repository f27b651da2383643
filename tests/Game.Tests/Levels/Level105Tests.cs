/*
 * Plays level 105 with two four-faced cubes on a swipe board and checks that an unfinished gesture
 * is undone, while one lifted stroke over both cubes completes the level. Cube0 starts on face 3
 * and Cube1 on face 2.
 */
using Game.Levels.Level105;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level105Tests
    {
        [Fact]
        public void OneSwipeTurnsEveryCubeToItsFirstFace()
        {
            var root = Kit.Level(105);
            var ctrl = Kit.Add<Level105Controller>(Kit.Child(root, "Ctrl"));
            Kit.Box(ctrl.gameObject, 6, 4);
            for (int i = 0; i < 2; i++)
            {
                var cube = Kit.Add<Level105Cube>(Kit.Add<SpriteRenderer>(Kit.Child(ctrl.gameObject, "Cube" + i, i * 2 - 1, 0)).gameObject);
                cube.sides = new[] { Sprite("S0"), Sprite("S1"), Sprite("S2"), Sprite("S3") };
                cube.initialIndex = 3 - i;
            }
            Kit.Play(root, 105);

            var board = Kit.Live<Collider2D>("Ctrl");
            var a = Kit.Live<Level105Cube>("Cube0");
            var b = Kit.Live<Level105Cube>("Cube1");
            Vector3 pa = a.transform.position, pb = b.transform.position, up = Vector3.up;
            Kit.Stroke(board.gameObject, false, pa, pa + up);
            // One upward pass already makes Cube0 valid, though the stroke is not yet lifted.
            Assert.True(a.Valid());
            Kit.Lift(board.gameObject);
            // Lifting after covering only one cube is a failure: the error sound plays, the board
            // locks for about a second, and Cube0 shows its start face sides[3] again.
            Assert.Equal("Error", LastSound());
            Assert.False(board.enabled);
            Kit.Wait(1.1f);
            Assert.True(board.enabled);
            Assert.False(a.Valid());
            Assert.Same(a.sides[3], a.GetComponent<SpriteRenderer>().sprite);

            // A single lifted stroke: up over Cube0, then up and back down over Cube1.
            Kit.Stroke(board.gameObject, true, pa, pa + up, pb, pb + up, pb, pb - up);
            Assert.True(a.Valid() && b.Valid());
            Kit.Wait(2.5f);
            Kit.AssertCompleted(105);
        }
    }
}
