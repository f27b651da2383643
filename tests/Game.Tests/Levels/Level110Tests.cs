/*
 * Plays level 110: a box opens in two taps onto a row of five cells, where the player's frame
 * nests into bigger frames. The test checks that a blocked move only clicks, while each allowed
 * move adds the next frame's size to the player's cell. Frames of size 1, 2 and 3 sit in Cell0 to
 * Cell2, with the player in Cell0.
 */
using Game.Levels.Level110;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using S = Game.Levels.Level110.Level110Frame.Side;

namespace Game.Tests
{
    public class Level110Tests
    {
        [Fact]
        public void NestingThePlayerIntoBiggerFramesFillsItsCell()
        {
            var root = Kit.Level(110);
            var box = Drawn<Level110Box>(root, "Box", 0, -3);
            Kit.Set(box, "closedRenderer", Renderer(Kit.Child(box.gameObject, "Closed")));
            var opened = Kit.Add<SpriteRenderer>(Off(Kit.Child(box.gameObject, "Opened")));
            opened.color = Color.clear;
            Kit.Set(box, "openedRenderer", opened);
            var mini = box.minigameController = Kit.Add<Level110Minigame>(Kit.Child(root, "Mini", 10, 0));
            mini.boxCollider = box.GetComponent<Collider2D>();
            var sides = new[] { S.None, S.Left, S.Left };
            for (int i = 0; i < 5; i++)
            {
                var cell = Kit.Add<Level110Cell>(Kit.Child(mini.gameObject, "Cell" + i, i - 2, 0));
                if (i < 3)
                {
                    var frame = Kit.Add<Level110Frame>(Kit.Child(cell.gameObject, "F" + i));
                    frame.size = i + 1;
                    frame.openedSide = sides[i];
                }
            }
            mini.playerCell = mini.transform.GetChild(0).GetComponent<Level110Cell>();
            Off(mini.gameObject);
            Kit.Play(root, 110);

            var live = Kit.Live<Level110Box>("Box");
            // The first tap opens the box; the second starts the minigame and disables the box's
            // collider.
            Kit.Tap(live);
            Kit.Wait(0.5f);
            Assert.False(On("Closed"));
            Kit.Tap(live);
            Kit.Wait(1.1f);
            Assert.False(live.GetComponent<Collider2D>().enabled);
            var game = live.minigameController;
            var start = game.playerCell;
            // A refused move plays the click sound and leaves the player where it was, with total
            // size 1.
            game.Move(0);
            Assert.Equal("Click", LastSound());
            Assert.Same(start, game.playerCell);
            Assert.Equal(1, start.GetTotalSize());

            // Each move of 2 nests the player into the next frame: 1 + 2 = 3, then 1 + 2 + 3 = 6
            // in Cell2.
            game.Move(2);
            Assert.Equal(3, game.playerCell.GetTotalSize());
            game.Move(2);
            Assert.Equal(6, game.playerCell.GetTotalSize());
            Assert.Equal("Cell2", game.playerCell.name);
            Kit.Wait(2.2f);
            Kit.AssertCompleted(110);
        }
    }
}
