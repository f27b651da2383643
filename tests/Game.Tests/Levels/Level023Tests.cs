/*
 * Builds a three-cell swap puzzle for level 23, plays it, then swaps elements between cells by
 * tapping pairs of cells. It checks that the exit stays closed until every cell holds its required
 * element. After Kit.Play, cells and elements are looked up by name through Kit.Live, and the
 * assertions run against those rather than against the references built during setup.
 */
using Game.Levels.Level023;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Level023Tests
    {
        [Fact]
        public void SwappingElementsIntoTheirCellsOpensTheDoor()
        {
            var root = Kit.Level(23);
            var controller = Kit.Add<Level023Controller>(Kit.Child(root, "Controller"));
            controller.cells = new Level023Cell[3];
            var elements = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                // Cells sit at x = -2, 0 and 2 (i * 2 - 2).
                var go = Kit.Child(root, "Cell" + i, i * 2 - 2, 0);
                Kit.Box(go);
                elements[i] = Kit.Child(go, "Element" + i).transform;
                controller.cells[i] = Kit.Add<Level023Cell>(go);
                controller.cells[i].controller = controller;
            }
            for (int i = 0; i < 3; i++)
            {
                controller.cells[i].currentElement = elements[i];
                // Cell 0 requires Element1, cell 1 requires Element0 and cell 2 requires Element2,
                // so only cells 0 and 1 start out of place.
                controller.cells[i].requiredElement = elements[i < 2 ? 1 - i : 2];
            }
            Kit.Play(root, 23);

            var cells = new Level023Cell[3];
            for (int i = 0; i < 3; i++)
            {
                cells[i] = Kit.Live<Level023Cell>("Cell" + i);
            }
            // The first swap moves Element2 into cell 0, which is a wrong state, so the exit must
            // still be closed.
            Swap(cells[0], cells[2]);
            Assert.Same(cells[0].transform, Kit.Live<Transform>("Element2").parent);
            Kit.AssertExitClosed();

            // Traced: 0↔1 leaves cell0 with Element1 and cell1 with Element2; then 1↔2 leaves
            // cell1 with Element0 and cell2 with Element2, matching every requirement.
            Swap(cells[0], cells[1]);
            Swap(cells[1], cells[2]);
            Assert.Same(cells[1].transform, Kit.Live<Transform>("Element0").parent);
            Kit.AssertCompleted(23);
        }

        static void Swap(Level023Cell a, Level023Cell b)
        {
            // A pair of taps makes one swap; the 1.1 s wait gives it time to finish before the
            // next tap or assertion.
            Kit.Tap(a);
            Kit.Tap(b);
            Kit.Wait(1.1f);
        }
    }
}
