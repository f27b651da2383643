using Game.Levels.Level021;
using Game.Managers;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level021Tests
    {
        [Fact]
        public void TurningEveryCircleUprightOpensTheDoor()
        {
            // Builds level 21 with an inactive puzzle of two circles, tilted 60 and 320 degrees,
            // above a frame. Dragging turns a circle by the angle the pointer sweeps. Only when
            // both circles are upright do they lock. The frame then gets its completed sprite, and
            // the puzzle hides.
            var root = Kit.Level(21);
            var frame = Kit.Child(root, "Frame", 0, -3);
            var puzzle = Kit.Child(root, "Puzzle", 0, 10);
            var controller = Kit.Add<Level021Controller>(puzzle);
            controller.frameCollider = Kit.Box(frame);
            controller.frameSpriteRenderer = Renderer(frame);
            controller.completedSprite = Sprite();
            controller.circles = new Level021Circle[2];
            for (int i = 0; i < 2; i++)
            {
                var go = Kit.Child(puzzle, "Circle" + i, i * 4 - 2, 0);
                Kit.Box(go, 2, 2);
                go.transform.localEulerAngles = new Vector3(0, 0, i == 0 ? 60 : 320);
                controller.circles[i] = Kit.Add<Level021Circle>(go);
                controller.circles[i].controller = controller;
            }
            puzzle.SetActive(false);
            Kit.Play(root, 21);

            // The controller is found by type with inactive objects included, because the Puzzle
            // object is still inactive when the level loads.
            var live = GameManager.Instance.GetCurrentLevelController().GetComponentInChildren<Level021Controller>(true);
            live.ShowPuzzle();
            Kit.Wait(1.1f);
            var c0 = live.circles[0];
            // Sweeping the pointer from 0 to -30 degrees takes three steps and turns circle 0 from
            // 60 to 30 degrees.
            Kit.Turn(c0.gameObject, 0, -30);
            Kit.Wait(0.6f);
            Assert.Equal(30f, c0.transform.localEulerAngles.z, 2);

            Kit.Turn(c0.gameObject, 0, -30);
            Kit.Wait(0.6f);
            Assert.True(c0.GetComponent<Collider2D>().enabled);
            // 320 + 40 = 360, so circle 1 reaches upright, and circle 0 is already there.
            Kit.Turn(live.circles[1].gameObject, 0, 40);
            Kit.Wait(0.6f);
            Assert.False(c0.GetComponent<Collider2D>().enabled);
            Assert.Same(live.completedSprite, live.frameSpriteRenderer.sprite);
            Kit.Wait(1.1f);
            Assert.False(live.gameObject.activeSelf);
            Kit.AssertCompleted(21);
        }
    }
}
