/*
 * Builds level 76's panel with three cells in a line, a red card on Cell0, a red requirement on
 * Cell2 and a button collider, and starts the panel hidden. Selecting the card's cell is expected
 * to highlight its neighbour. Tapping a cell that is not linked cancels the selection without
 * moving the card. Two one-step moves then bring the card to Cell2, play Success once and complete
 * the level.
 */
using Game.Levels.Level076;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level076Tests
    {
        [Fact]
        public void MovingTheCardAlongTheLinksOpensTheExit()
        {
            GameObject root = Kit.Level(76);
            Level076Controller c = Obj<Level076Controller>(root, "Panel", 10, 0, false);
            c.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3));
            c.cells = new Level076Cell[3];
            for (int i = 0; i < 3; i++)
            {
                c.cells[i] = Obj<Level076Cell>(c.gameObject, "Cell" + i, i - 1);
                c.cells[i].controller = c;
                c.cells[i].selection = Kit.Child(c.cells[i].gameObject, "Selection");
                c.cells[i].selection.SetActive(false);
            }
            c.cells[2].requiredType = Level076Item.Type.Red;
            Level076Item card = Obj<Level076Item>(c.cells[0].gameObject, "Card", 0, 0, false);
            card.type = Level076Item.Type.Red;
            card.animator = Kit.Add<Animator>(card.gameObject);
            c.cells[0].item = card;
            c.cells[0].linkedCells = new[] { c.cells[1] };
            c.cells[1].linkedCells = new[] { c.cells[0], c.cells[2] };
            c.cells[2].linkedCells = new[] { c.cells[1] };
            c.gameObject.SetActive(false);
            Kit.Play(root, 76);

            c = Kit.Live<Level076Controller>("Panel");
            c.Show();
            Kit.Wait(1);
            Tap("Cell0");
            // Cell1 is the only link of Cell0, so selecting Cell0 highlights Cell1.
            Assert.True(c.cells[1].selection.activeSelf);
            Tap("Cell2", 1, 0.6f);
            Assert.False(c.cells[1].selection.activeSelf);
            // Cell2 is not linked to Cell0, so the card stays on Cell0 and Cell2 stays empty.
            Assert.NotNull(c.cells[0].item);
            Assert.Null(c.cells[2].item);
            // Both moves within the 0.5 s slide: the level completes once.
            Tap("Cell0");
            Tap("Cell1");
            Tap("Cell1");
            Tap("Cell2", 1, 1.6f);
            Assert.NotNull(c.cells[2].item);
            Assert.Equal(1, Played("Success"));
            Kit.AssertCompleted(76);
        }
    }
}
