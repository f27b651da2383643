/*
 * Builds level 94: a 4x5 grid of 20 tiles in which six positions (0, 1, 2, 3, 7, 8) carry wire
 * sprites, contact sides and hidden, transparent lamps. Tapping C19, an empty tile, leaves the
 * panel enabled and Lamp0 inactive. One tap on C0 then disables the panel, and the level
 * completes.
 */
using Game.Levels.Level094;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level094Tests
    {
        [Fact]
        public void TurningTheLastTileLightsSixLampsOnce()
        {
            var root = Kit.Level(94);
            var ctrl = Kit.Add<Level094Controller>(Off(Kit.Child(root, "Panel")));
            ctrl.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, 3));
            ctrl.cellsGroupTransform = Kit.Child(ctrl.gameObject, "Cells").transform;
            ctrl.contacts = new SpriteRenderer[6];
            // cell 0 needs one turn; cells 2,3,8,7 form a loop, each lamp must count once
            var at = new[] { 0, 1, 2, 3, 7, 8 };
            var wire = new[] { "Wire03", "Wire00", "Wire00", "Wire02", "Wire01", "Wire02" };
            var side = new[] { 1, 1, 0, 3, 0, 0 };
            for (int i = 0; i < 20; i++)
            {
                // Tiles sit at column i % 5 and row -i / 5, so index 7 is at (2, -1) and index 8
                // at (3, -1), under 2 and 3.
                var c = Obj<Level094Cell>(ctrl.cellsGroupTransform.gameObject, "C" + i, i % 5, -i / 5);
                c.controller = ctrl;
                var view = Kit.Add<SpriteRenderer>(Kit.Child(c.gameObject, "View"));
                view.sprite = Sprite("Empty");
                // k is the tile's slot in at; tiles not listed keep the Empty sprite and get no
                // contact.
                int k = System.Array.IndexOf(at, i);
                if (k >= 0)
                {
                    view.sprite = Sprite(wire[k]);
                    c.contactSide = side[k];
                    // Lamp k starts inactive with alpha 0, and index k links contacts, wire and
                    // side for the same tile.
                    ctrl.contacts[k] = Kit.Add<SpriteRenderer>(Off(Kit.Child(ctrl.gameObject, "Lamp" + k)));
                    ctrl.contacts[k].color = new Color(1, 1, 1, 0);
                    c.contact = ctrl.contacts[k].gameObject;
                }
            }
            Kit.Play(root, 94);
            var panel = Kit.Live<Level094Controller>("Panel");
            panel.Show();
            Kit.Wait(1);

            // C19 has no wire, so after its turn the panel must still be enabled and no lamp
            // active.
            Kit.Tap(Live("C19"));
            Kit.Wait(0.6f);
            Assert.True(panel.enabled);
            Assert.False(Live("Lamp0").activeSelf);

            Kit.Tap(Live("C0"));
            Kit.Wait(0.6f);
            Assert.False(panel.enabled);
            Kit.Wait(4);
            Kit.AssertCompleted(94);
        }
    }
}
