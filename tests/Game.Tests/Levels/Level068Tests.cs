/*
 * Builds level 68 with a 5×5 board whose cells carry ids 0 to 24, a hidden knight figure, and a
 * safe that opens the hidden minigame when tapped. A hidden opened-safe object holds a coin. After
 * one rejected step the test taps the rest of a knight's tour and expects the opened safe to
 * expose the coin for pickup into slot 0.
 */
using Game.Components;
using Game.Levels.Level068;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level068Tests
    {
        [Fact]
        public void KnightsTourOpensTheSafe()
        {
            var root = Kit.Level(68);
            var mini = Kit.Add<Level068Minigame>(Kit.Child(root, "Mini", 10, 0));
            mini.horseFigureTransform = Off(Kit.Child(mini.gameObject, "Horse")).transform;
            mini.activeSprite = Sprite("Active");
            mini.availableSprite = Sprite("Free");
            mini.cells = new Level068Cell[25];
            for (int i = 0; i < 25; i++)
            {
                // Index i sits in column i % 5 and row i / 5, counted from the top-left, so cell
                // 11 is column 1, row 2.
                var c = mini.cells[i] = Drawn<Level068Cell>(mini.gameObject, "C" + i, i % 5 - 2, 2 - i / 5);
                c.id = i;
                c.controller = mini;
            }
            var opened = Kit.Child(root, "Opened", 0, 2);
            Item(opened, "Coin");
            mini.openedSafe = Off(opened);
            Obj<Level068Safe>(root, "Safe", 0, 2).minigame = Off(mini.gameObject).transform;
            Kit.Play(root, 68);

            Kit.Tap(Live("Safe"));
            Kit.Wait(2.1f);
            var cells = Kit.Live<Level068Minigame>("Mini").cells;
            Kit.Tap(cells[0]);
            Kit.Wait(0.15f);
            Kit.Tap(cells[1]);
            Kit.Wait(0.15f);
            // Cell 0 to cell 1 is one step sideways and not a knight's move, so cell 1 must stay
            // inactive.
            Assert.False(cells[1].Activated());
            // Each step here is a knight's move, starting with 0 to 11 (two rows down, one column
            // right). Together with cell 0, these 24 indices visit all 25 cells once.
            foreach (int i in new[] { 11, 20, 17, 24, 13, 4, 7, 18, 9, 2, 5, 16, 23, 14, 3, 6, 15, 22, 19, 8, 1, 12, 21, 10 })
            {
                Kit.Tap(cells[i]);
                Kit.Wait(0.15f);
            }
            Kit.Wait(2.5f);
            var coin = Kit.Live<Entity>("Coin");
            Pick("Coin");
            Assert.Same(coin, Cell(0).GetEntity());
        }
    }
}
