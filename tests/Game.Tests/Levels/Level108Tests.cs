/*
 * Plays level 108: three cells in a row, each linked only to its neighbours, with a red cube in
 * C0, a blue one in C2 and C1 empty. The test checks that the pair target, red in C1 and blue in
 * C2, turns on its checkmark and completes the level.
 */
using Game.Levels.Level108;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level108Tests
    {
        [Fact]
        public void SlidingCubesIntoPlaceMatchesThePair()
        {
            var root = Kit.Level(108);
            var mini = Kit.Add<Level108Minigame>(Kit.Child(root, "Mini"));
            var cells = new Level108Cell[3];
            for (int i = 0; i < 3; i++)
            {
                cells[i] = Drawn<Level108Cell>(mini.gameObject, "C" + i, i - 1, 0);
                Kit.Set(cells[i], "_minigame", mini);
            }
            Kit.Set(cells[0], "_linkedCells", new[] { cells[1] });
            Kit.Set(cells[1], "_linkedCells", new[] { cells[0], cells[2] });
            Kit.Set(cells[2], "_linkedCells", new[] { cells[1] });
            Cube(cells[0], Level108Cube.Color.Red);
            Cube(cells[2], Level108Cube.Color.Blue);
            var check = Off(Kit.Child(mini.gameObject, "Check"));
            mini.combinations = new[] { new Level108Minigame.Combination { cell00 = cells[1], cell01 = cells[2], color00 = Level108Cube.Color.Red, color01 = Level108Cube.Color.Blue, checkmark = check } };
            Kit.Play(root, 108);

            var live = Kit.Live<Level108Minigame>("Mini");
            // Tapping the empty C1 and then C2 leaves the blue cube in C1, with no move still
            // running.
            var b = Kit.Live<Level108Cell>("C1");
            Kit.Tap(b);
            Tap("C2");
            Kit.Wait(0.3f);
            Assert.Equal(Level108Cube.Color.Blue, b.GetColor());
            Assert.False(live.Busy());
            Assert.False(On("Check"));

            // Reaching the target takes the blue cube from C1 on into the empty C2, then the red
            // cube from C0 into C1; the waits let each move finish.
            Kit.Tap(b);
            Kit.Wait(0.3f);
            Tap("C0");
            Kit.Wait(0.3f);
            Assert.Equal(Level108Cube.Color.Red, b.GetColor());
            Assert.True(On("Check"));
            Kit.Wait(1.6f);
            Kit.AssertCompleted(108);
        }

        /// <summary>
        /// Gives the cell a child cube of that colour and makes it the cell's cube.
        /// </summary>
        static void Cube(Level108Cell cell, Level108Cube.Color color)
        {
            var cube = Kit.Add<Level108Cube>(Kit.Child(cell.gameObject, "Cube" + color));
            Kit.Set(cube, "_color", color);
            Kit.Set(cell, "_cube", cube);
        }
    }
}
