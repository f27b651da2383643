/*
 * Builds level 97: one arrow with three rotation steps over two digits that must read 0 and 1. The
 * first step affects digit 0, the second lists digit 0 twice and the third affects digit 1. It
 * runs twice: once with waits between the two taps, and once with both taps inside the turn time.
 * Either way digit 0 reads 0 after the second tap and the arrow sits at 90 degrees. The success
 * sound plays once and the level completes.
 */
using Game.Levels.Level097;
using TMPro;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using R = Game.Levels.Level097.Level097Arrow.RotationData;

namespace Game.Tests
{
    public class Level097Tests
    {
        // Quick: the two turns within the 0.3 s turn, the level still completes once.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TurningTheArrowSetsTheDigits(bool quick)
        {
            var root = Kit.Level(97);
            var ctrl = Kit.Add<Level097Controller>(Off(Kit.Child(root, "Panel")));
            ctrl.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, 3));
            var arrow = Obj<Level097Arrow>(ctrl.gameObject, "Arrow");
            arrow.controller = ctrl;
            // Rotation 1 lists cell 0 twice, so that step affects digit 0 twice.
            arrow.rotations = new[] { new R { rotationID = 0, affectedCells = new[] { 0 } }, new R { rotationID = 1, affectedCells = new[] { 0, 0 } }, new R { rotationID = 2, affectedCells = new[] { 1 } } };
            ctrl.arrows = new[] { arrow };
            ctrl.digits = new Level097Controller.DigitData[2];
            for (int i = 0; i < 2; i++)
            {
                var text = Kit.Add<TextMeshPro>(Kit.Child(ctrl.gameObject, "Digit" + i, i, 2));
                // Required values are 0 for Digit0 and 1 for Digit1.
                ctrl.digits[i] = new Level097Controller.DigitData { requiredValue = i, textMesh = text };
            }
            Kit.Play(root, 97);
            Kit.Live<Level097Controller>("Panel").Show();
            Kit.Wait(1);
            var d0 = Kit.Live<TextMeshPro>("Digit0");
            Assert.Equal("1", d0.text);

            Kit.Tap(Live("Arrow"));
            // Only the slow path checks the middle state: digit 0 reads 2 and the arrow's collider
            // is enabled again after 0.4 s.
            if (!quick)
            {
                Kit.Wait(0.4f);
                Assert.Equal("2", d0.text);
                Assert.True(Kit.Live<BoxCollider2D>("Arrow").enabled);
            }

            Kit.Tap(Live("Arrow"));
            Kit.Wait(0.4f);
            Assert.Equal("0", d0.text);
            Assert.Equal(90, Kit.Live<Transform>("Arrow").localEulerAngles.z, 1);
            Kit.Wait(2.1f);
            // Played counts Success sounds; exactly one is expected, even when the second tap
            // lands during the first turn.
            Assert.Equal(1, Played("Success"));
            Kit.AssertCompleted(97);
        }
    }
}
