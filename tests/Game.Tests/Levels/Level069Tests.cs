/*
 * Builds level 69 with three cells in a row that all link to each other. X holds Ball2 and needs
 * ID 1, Y holds Ball1 and needs ID 2, and H between them is empty. Only X and Y go into the
 * controller's cells list, so H serves as free space. The test taps cells until Ball1 has moved
 * from Y to X, then expects the level to complete.
 */
using Game.Levels.Level069;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level069Tests
    {
        [Fact]
        public void BallsSlidIntoTheirCellsComplete()
        {
            var root = Kit.Level(69);
            var ctrl = Kit.Add<Level069Controller>(Kit.Child(root, "Ctrl"));
            var x = Cell(ctrl, "X", -1, 1, 2);
            var y = Cell(ctrl, "Y", 1, 2, 1);
            var h = Cell(ctrl, "H", 0, 0, 0);
            x.linkedCells = new[] { h, y };
            y.linkedCells = new[] { x, h };
            h.linkedCells = new[] { x, y };
            ctrl.cells = new[] { x, y };
            Kit.Play(root, 69);

            var ball = Kit.Live<Level069Ball>("Ball1");
            Kit.Tap(Live("X"));
            Kit.Tap(Live("Y"));
            // Straight after tapping X and then Y with no wait, Ball1 is still recorded in Y.
            Assert.Same(ball, Kit.Live<Level069Cell>("Y").ball);
            Kit.Wait(0.45f);
            Kit.Tap(Live("Y"));
            Kit.Wait(0.45f);
            Kit.Tap(Live("H"));
            Kit.Wait(0.45f);
            // Ball1 now sits in X, whose required ID 1 matches the ball's id.
            Assert.Same(ball, Kit.Live<Level069Cell>("X").ball);
            Kit.Wait(2.7f);
            Kit.AssertCompleted(69);
        }

        private static Level069Cell Cell(Level069Controller ctrl, string name, float x, int required, int ball)
        {
            var c = Obj<Level069Cell>(ctrl.gameObject, name, x, 0);
            c.controller = ctrl;
            c.requiredID = required;
            // A ball number of 0 leaves the cell empty, as for H. Any other number adds a child
            // named "Ball" plus that number, with that id.
            if (ball > 0)
            {
                c.ball = Kit.Add<Level069Ball>(Kit.Child(c.gameObject, "Ball" + ball));
                c.ball.id = ball;
            }
            return c;
        }
    }
}
