/*
 * Builds level 104 as a 6 by 6 grid of two-state pipe cells under a hidden controller, plays it,
 * and checks that the lamp lights only once the left column carries energy from the bottom cell to
 * the top one. The random seed is fixed before Show, so the start state repeats on every run. The
 * test finds the left-column cells that do not open to the top and shows that turning an unrelated
 * cell leaves the lamp dark. It then taps each of those cells once to finish the level.
 */
using System.Collections.Generic;
using Game.Levels.Level104;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using D = Game.Levels.Level104.Level104Cell.Direction;

namespace Game.Tests
{
    public class Level104Tests
    {
        [Fact]
        public void FlippingAColumnOfTilesLightsTheLamp()
        {
            var root = Kit.Level(104);
            var ctrl = Kit.Add<Level104Controller>(Off(Kit.Child(root, "Ctrl", 10, 0)));
            ctrl.buttonCollider = Kit.Box(Kit.Child(root, "Button", 0, -4));
            for (int i = 0; i < 36; i++)
            {
                // Cell i sits at column i % 6 and row i / 6, so cells 0, 6, ..., 30 form the left
                // column at x = -2.5, from the energy cell at the bottom to the lamp cell just
                // under the lamp at y = 3.5.
                var c = Drawn<Level104Cell>(ctrl.gameObject, "C" + i, i % 6 - 2.5f, i / 6 - 2.5f);
                c.controller = ctrl;
                c.configurations = new List<Level104Cell.Configuration> { Conf(D.Top, D.Bottom), Conf(D.Left, D.Right) };
                c.configurationViews = new List<GameObject> { Kit.Child(c.gameObject, "V0"), Off(Kit.Child(c.gameObject, "V1")) };
            }
            ctrl.energyCell = Cell(ctrl, 0);
            ctrl.lampCells = new[] { Cell(ctrl, 30) };
            ctrl.lamps = new[] { Off(Kit.Child(root, "Lamp", -2.5f, 3.5f)) };
            Kit.Play(root, 104);

            // Assert.NotEmpty below needs this seeded start to leave at least one left-column cell
            // not open to the top.
            Random.InitState(104);
            var live = Kit.Live<Level104Controller>("Ctrl");
            live.Show();
            Kit.Wait(1.2f);
            Assert.False(live.buttonCollider.enabled);
            var wrong = new List<Level104Cell>();
            for (int i = 0; i < 36; i += 6)
            {
                if (!Cell(live, i).DirectionOpened(D.Top))
                {
                    wrong.Add(Cell(live, i));
                }
            }
            Assert.NotEmpty(wrong);
            var far = Cell(live, 35);
            var before = far.CurrentConfiguration.openedDirections;
            Kit.Tap(far);
            Kit.Tap(far);
            Kit.Wait(0.6f);
            // Conf builds a new list for every configuration, so NotSame tells whether the current
            // configuration changed; with two configurations, two counted taps would bring back
            // the first list, so this holds only if the second tap, given with no wait, does not
            // count.
            Assert.NotSame(before, far.CurrentConfiguration.openedDirections);
            Assert.False(On("Lamp"));
            Kit.AssertExitClosed();

            foreach (var c in wrong)
            {
                // With two configurations one tap switches a Left/Right cell to Top/Bottom, and
                // after the last one the column is complete.
                Kit.Tap(c);
                Kit.Wait(0.6f);
            }
            Assert.True(On("Lamp"));
            Kit.Wait(1.4f);
            Kit.AssertCompleted(104);
        }

        static Level104Cell.Configuration Conf(params D[] open)
        {
            return new Level104Cell.Configuration { openedDirections = new List<D>(open) };
        }

        static Level104Cell Cell(Component ctrl, int i)
        {
            // Relies on the controller's children being exactly C0 to C35 in creation order, so
            // child i is cell i.
            return ctrl.transform.GetChild(i).GetComponent<Level104Cell>();
        }
    }
}
