/*
 * Sets up level 66 with a box that accepts the hammer, nails hidden at the box's own position, and
 * a gap that accepts the nails and owns a hidden bridge renderer. A plain tap is expected to leave
 * the box whole and inventory slot 0 empty. Using the picked-up hammer on the box should show the
 * broken sprite and put the nails in slot 1, and using the nails on the gap should complete the
 * level.
 */
using Game.Levels.Level066;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level066Tests
    {
        [Fact]
        public void NailsFromTheBoxBuildTheBridge()
        {
            var root = Kit.Level(66);
            var box = Drawn<Level066Box>(root, "Box", -1, -2);
            box.brokenBoxSprite = Sprite("Broken");
            box.entities = Items(Item(root, "Hammer", 2, 3));
            box.nails = Item(root, "Nails", -1, -2);
            Off(box.nails.gameObject);
            var gap = Obj<Level066Bridge>(root, "Gap", 1, 0);
            gap.entities = Items(box.nails);
            gap.bridgeRenderer = Kit.Add<SpriteRenderer>(Off(Kit.Child(root, "Bridge", 1, 0)));
            gap.bridgeRenderer.color = Color.clear;
            Kit.Play(root, 66);

            var liveBox = Kit.Live<Level066Box>("Box");
            Kit.Tap(liveBox);
            // A tap without the hammer must not swap in the broken sprite.
            Assert.NotSame(box.brokenBoxSprite, liveBox.GetComponent<SpriteRenderer>().sprite);
            Assert.True(Cell(0).Empty());
            Pick("Hammer");
            Use(0, "Box");
            Kit.Wait(2);
            Assert.Same(box.brokenBoxSprite, liveBox.GetComponent<SpriteRenderer>().sprite);
            // The nails land in slot 1 because slot 0 still holds the hammer.
            Assert.Same(liveBox.nails, Cell(1).GetEntity());
            Use(1, "Gap");
            Kit.Wait(1.1f);
            Kit.AssertCompleted(66);
        }
    }
}
