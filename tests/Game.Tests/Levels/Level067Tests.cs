/*
 * Builds level 67's 5×5 grid, where the first eight cells hold the characters of "3+4-2=56" in
 * row-major order and the rest hold "0". linkedCells chains the cells into a path. Tapping a wrong
 * equation is expected to release its cells and keep the minigame running. The right equation
 * should disable the minigame and complete the level.
 */
using Game.Levels.Level067;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level067Tests
    {
        [Fact]
        public void RightSumAfterAWrongOneCompletes()
        {
            var root = Kit.Level(67);
            var mini = Kit.Add<Level067Minigame>(Kit.Child(root, "Mini"));
            mini.availableSprite = Sprite("Free");
            mini.usedSprite = Sprite("Used");
            var c = mini.cells = new Level067Cell[25];
            var values = "3+4-2=56";
            for (int i = 0; i < 25; i++)
            {
                c[i] = Drawn<Level067Cell>(mini.gameObject, "C" + i, i % 5 - 2, 2 - i / 5);
                c[i].controller = mini;
                c[i].value = i < 8 ? values[i].ToString() : "0";
                c[i].linkedCells = new Level067Cell[0];
            }
            // Cells 1 to 6 first link to both neighbours. The assignments after this loop replace
            // cells 5, 6 and 7 so that after "=" in cell 5 the path branches to "5" in cell 6 or
            // to "6" in cell 7.
            for (int i = 1; i < 7; i++)
            {
                c[i].linkedCells = new[] { c[i - 1], c[i + 1] };
            }
            c[0].linkedCells = new[] { c[1] };
            c[5].linkedCells = new[] { c[4], c[6], c[7] };
            c[6].linkedCells = new[] { c[5] };
            c[7].linkedCells = new[] { c[5], c[8] };
            Kit.Play(root, 67);

            var live = Kit.Live<Level067Minigame>("Mini");
            // Taps 3+4-2=6, ending on cell 7 instead of cell 6, which is a wrong result.
            foreach (int i in new[] { 0, 1, 2, 3, 4, 5, 7 })
            {
                Tap("C" + i, 1, 0.1f);
            }
            Assert.False(live.cells[7].IsUsed());
            Assert.True(live.enabled);
            // Taps 3+4-2=5, ending on cell 6, which is the right result.
            for (int i = 0; i < 7; i++)
            {
                Tap("C" + i, 1, 0.1f);
            }
            Assert.False(live.enabled);
            Kit.Wait(3.1f);
            Kit.AssertCompleted(67);
        }
    }
}
