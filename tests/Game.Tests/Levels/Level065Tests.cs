/*
 * Builds a three-cell row for level 65 by hand. It has a controller with an opener collider and a
 * cell holder, a navigation object with one arrow per direction, and cells C0, C1 and C2 linked to
 * their left and right neighbours. After play it drives the live copy with Show, taps and
 * ActivateRight, first from the middle cell and then from the leftmost. Only the second run is
 * expected to complete the level.
 */
using Game.Levels.Level065;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using Dir = Game.Levels.Level065.Level065Cell.Direction;

namespace Game.Tests
{
    public class Level065Tests
    {
        [Fact]
        public void SlidingThroughEveryCellCompletes()
        {
            var root = Kit.Level(65);
            var ctrl = Kit.Add<Level065Controller>(Kit.Child(root, "Ctrl", 10, 0));
            ctrl._collider2d = Kit.Box(Kit.Child(root, "Opener", 0, -3));
            ctrl.cellsHandlerTransform = Kit.Child(ctrl.gameObject, "Cells").transform;
            var nav = ctrl.navigation = Kit.Add<Level065Navigation>(Kit.Child(ctrl.gameObject, "Nav"));
            ctrl.navigationTransform = nav.transform;
            nav.arrows = new Level065Navigation.Arrow[4];
            for (int i = 0; i < 4; i++)
            {
                nav.arrows[i] = new Level065Navigation.Arrow { direction = (Dir)i, arrow = Kit.Child(nav.gameObject, "Arrow" + i) };
            }
            var c = new Level065Cell[3];
            for (int i = 0; i < 3; i++)
            {
                c[i] = Drawn<Level065Cell>(ctrl.cellsHandlerTransform.gameObject, "C" + i, i - 1, 0);
                c[i].controller = ctrl;
                c[i].GetComponent<SpriteRenderer>().color = Color.clear;
            }
            // Links are set from both sides, C0 Right to C1 and C1 Left to C0, so a slide can go
            // either way along the row.
            c[0].links = new[] { Link(Dir.Right, c[1]) };
            c[1].links = new[] { Link(Dir.Left, c[0]), Link(Dir.Right, c[2]) };
            c[2].links = new[] { Link(Dir.Left, c[1]) };
            Off(ctrl.gameObject);
            Kit.Play(root, 65);

            // Kit.Live finds the playing copy by name, so every check from here on reads live
            // objects and not the setup ones.
            var live = Kit.Live<Level065Controller>("Ctrl");
            live.Show();
            Kit.Wait(2.1f);
            Kit.Tap(Live("C1"));
            Kit.Wait(0.1f);
            live.ActivateRight();
            Kit.Wait(0.2f);
            // Starting at C1 and sliding right reaches C1 and C2 but never C0. That run is
            // expected to stop the controller and leave C1 not activated.
            Assert.False(live.enabled);
            Assert.False(Kit.Live<Level065Cell>("C1").Activated());
            Kit.Wait(0.5f);
            // Starting at C0, one slide right crosses C0, C1 and C2, every cell of the row.
            Kit.Tap(Live("C0"));
            Kit.Wait(0.1f);
            live.ActivateRight();
            Kit.Wait(2.2f);
            Kit.AssertCompleted(65);
        }

        private static Level065Cell.Link Link(Dir d, Level065Cell cell)
        {
            return new Level065Cell.Link { direction = d, cell = cell };
        }
    }
}
