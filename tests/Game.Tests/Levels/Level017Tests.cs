using Game.Levels.Level017;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level017Tests
    {
        [Fact]
        public void LightingTheRequiredCellsOpensTheDoor()
        {
            // Builds level 17 with three transparent cells, of which only the outer two are
            // required. Lighting the extra middle cell blocks completion. Turning it off again
            // solves the level and disables the cells.
            var root = Kit.Level(17);
            var controller = Kit.Add<Level017Controller>(Kit.Child(root, "Controller"));
            controller.cells = new Level017Cell[3];
            for (int i = 0; i < 3; i++)
            {
                var c = controller.cells[i] = Drawn<Level017Cell>(root, "Cell" + i, i - 1, 0);
                c.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                c.required = i != 1;
                c.controller = controller;
            }
            Kit.Play(root, 17);

            Tap("Cell1");
            Tap("Cell0");
            Tap("Cell2");
            Kit.Wait(0.3f);
            Assert.Equal(1f, Kit.Live<SpriteRenderer>("Cell1").color.a, 3);
            Kit.AssertExitClosed();

            // A second tap turns Cell1 off again, so exactly the required cells are lit.
            Tap("Cell1");
            Kit.Wait(0.3f);
            Assert.Equal(0f, Kit.Live<SpriteRenderer>("Cell1").color.a, 3);
            Assert.False(Kit.Live<Collider2D>("Cell0").enabled);
            Kit.AssertCompleted(17);
        }
    }
}
