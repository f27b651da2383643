/*
 * Builds level 92: a 5x5 grid of icon cells plus two plain extra children, where each cell's type
 * is (column + row) mod 5 except that the first two are swapped. The test taps C0 twice, selecting
 * and deselecting it, and checks that nothing changed. It then selects C0 and taps C1, which
 * activates C0 and completes the level.
 */
using Game.Levels.Level092;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level092Tests
    {
        [Fact]
        public void SwappingTwoIconsSolvesTheLatinSquare()
        {
            var root = Kit.Level(92);
            var ctrl = Kit.Add<Level092Controller>(Off(Kit.Child(root, "Panel")));
            ctrl.normalIcons = ctrl.selectedIcons = new Level092Controller.IconData[0];
            ctrl.activatedCell = Sprite("On");
            ctrl.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, 3));
            for (int i = 0; i < 27; i++)
            {
                // Indices 25 and 26 only add plain children under the panel, with no cell
                // component.
                if (i >= 25)
                {
                    Kit.Child(ctrl.gameObject, "Extra" + i);
                    continue;
                }
                var c = Drawn<Level092Cell>(ctrl.gameObject, "C" + i, i % 5, -i / 5);
                c.controller = ctrl;
                c.iconRenderer = Kit.Add<SpriteRenderer>(Kit.Child(c.gameObject, "Icon"));
                // For i = 0 the extra term adds 1, and for i = 1 it adds -1. This gives C0 type 1
                // and C1 type 0 instead of 0 and 1.
                c.type = (Level092Controller.IconType)((i % 5 + i / 5 + (i < 2 ? 1 - 2 * i : 0)) % 5);
            }
            Kit.Play(root, 92);
            Kit.Live<Level092Controller>("Panel").Show();
            Kit.Wait(1);
            var c0 = Kit.Live<Level092Cell>("C0");
            var type = c0.type;

            // Selecting and deselecting the same cell keeps its type and leaves it not activated.
            Kit.Tap(c0);
            Kit.Tap(c0);
            Kit.Wait(0.5f);
            Assert.Equal(type, c0.type);
            Assert.False(c0.Activated());

            Kit.Tap(c0);
            Tap("C1");
            Assert.True(c0.Activated());
            Kit.Wait(2);
            Kit.AssertCompleted(92);
        }
    }
}
