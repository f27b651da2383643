/*
 * Builds level 99: three cells and two sequences, the first C0 then C2 and the second C1 alone,
 * plus two tips with visible and hidden positions of 3 and 4. A wrong first tap on C2 keeps its
 * view transparent and leaves Tip0's collider enabled. Tapping C0 then C2 finishes the first
 * sequence and turns Tip0's collider off, and C1 then completes the level.
 */
using Game.Levels.Level099;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level099Tests
    {
        [Fact]
        public void RepeatingBothSequencesCompletesTheLevel()
        {
            var root = Kit.Level(99);
            var ctrl = Kit.Add<Level099Controller>(Kit.Child(root, "Board"));
            ctrl.cellsGroupTransform = Kit.Child(ctrl.gameObject, "Cells").transform;
            var cells = new Level099Cell[3];
            for (int i = 0; i < 3; i++)
            {
                cells[i] = Obj<Level099Cell>(ctrl.cellsGroupTransform.gameObject, "C" + i, i, 0);
                cells[i].controller = ctrl;
                Kit.Add<SpriteRenderer>(Kit.Child(cells[i].gameObject, "View")).color = new Color(1, 1, 1, 0);
            }
            // Sequences list cells in tap order; C2 is second in the first sequence, so it is the
            // wrong opening tap.
            ctrl.sequences = new[] { new Level099Controller.Sequence { cells = new[] { cells[0], cells[2] } }, new Level099Controller.Sequence { cells = new[] { cells[1] } } };
            ctrl.tips = new Transform[2];
            for (int i = 0; i < 2; i++)
            {
                var tip = Obj<Level099Tip>(root, "Tip" + i, i * 2, 4);
                tip.visiblePosition = 3;
                tip.hiddenPosition = 4;
                ctrl.tips[i] = tip.transform;
            }
            Kit.Play(root, 99);
            // C2's first child is the View renderer built with alpha 0.
            var view2 = Live("C2").transform.GetChild(0).GetComponent<SpriteRenderer>();

            Kit.Tap(Live("C2"));
            Kit.Wait(0.8f);
            Assert.Equal(0, view2.color.a);
            Assert.True(Kit.Live<BoxCollider2D>("Tip0").enabled);

            Tap("C0", 1, 0.4f);
            Tap("C2", 1, 0.4f);
            Assert.False(Kit.Live<BoxCollider2D>("Tip0").enabled);
            Tap("C1", 1, 0.4f);
            Kit.AssertCompleted(99);
        }
    }
}
