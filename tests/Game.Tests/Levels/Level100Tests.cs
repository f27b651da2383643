/*
 * Builds level 100: a row of three cells linked left–right, and a navigation with one arrow for
 * each direction value 0 to 5. Starting on the middle cell and going right disables the panel
 * during the move and re-enables it later, and C1 is still not activated. Starting on C0 and going
 * right fills the row, and the level completes.
 */
using Game.Levels.Level100;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using D = Game.Levels.Level100.Level100Cell.Direction;

namespace Game.Tests
{
    public class Level100Tests
    {
        [Fact]
        public void OneStrokeFillsTheRow()
        {
            var root = Kit.Level(100);
            var ctrl = Kit.Add<Level100Controller>(Off(Kit.Child(root, "Panel")));
            ctrl._collider2d = Kit.Box(Kit.Child(root, "Button", 3, 3));
            ctrl.cellsHandlerTransform = Kit.Child(ctrl.gameObject, "Cells").transform;
            var nav = ctrl.navigation = Kit.Add<Level100Navigation>(Kit.Child(ctrl.gameObject, "Nav"));
            ctrl.navigationTransform = nav.transform;
            nav.arrows = new Level100Navigation.Arrow[6];
            for (int i = 0; i < 6; i++)
            {
                // Direction values are cast from 0 to 5, one arrow per value.
                nav.arrows[i] = new Level100Navigation.Arrow { direction = (D)i, arrow = Kit.Child(nav.gameObject, "Arrow" + i) };
            }
            var cells = new Level100Cell[3];
            for (int i = 0; i < 3; i++)
            {
                cells[i] = Drawn<Level100Cell>(ctrl.cellsHandlerTransform.gameObject, "C" + i, i, 0);
                cells[i].controller = ctrl;
                cells[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
            for (int i = 0; i < 3; i++)
            {
                // C1 links both ways, while C0 links only right and C2 only left to C1, so C0 and
                // C2 are the ends of the row.
                cells[i].links = i == 1 ? new[] { Link(D.Left, cells[0]), Link(D.Right, cells[2]) } : new[] { Link(i == 0 ? D.Right : D.Left, cells[1]) };
            }
            Kit.Play(root, 100);
            var live = Kit.Live<Level100Controller>("Panel");
            live.Show();
            Kit.Wait(1);

            Kit.Tap(Live("C1"));
            Kit.Wait(0.1f);
            // ActivateDirectionRight is called directly, 0.1 s after the cell tap.
            live.ActivateDirectionRight();
            Kit.Wait(0.2f);
            // The panel is disabled at 0.2 s into the move and enabled again by 0.8 s, once the
            // failed stroke is over.
            Assert.False(live.enabled);
            Kit.Wait(0.6f);
            Assert.True(live.enabled);
            Assert.False(Kit.Live<Level100Cell>("C1").Activated());

            Kit.Tap(Live("C0"));
            Kit.Wait(0.1f);
            live.ActivateDirectionRight();
            Kit.Wait(2.5f);
            Kit.AssertCompleted(100);
        }

        /// <summary>
        /// Builds one directed link; C1's two links and each end's single link are made with it.
        /// </summary>
        private static Level100Cell.Link Link(D direction, Level100Cell cell)
        {
            return new Level100Cell.Link { direction = direction, cell = cell };
        }
    }
}
