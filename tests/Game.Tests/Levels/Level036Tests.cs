/*
 * Drives level 36's holocron, a horizontal slider limited to x between -2 and 2 that starts at x =
 * 2. It checks which symbol is shown, and where the holocron rests, after drags to each end and to
 * the middle.
 */
using Game.Behaviours;
using Game.Levels.Level036;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level036Tests
    {
        [Fact]
        public void SlidingTheHolocronChangesItsSymbol()
        {
            var root = Kit.Level(36);
            var h = Obj<Level036Holocron>(root, "Holocron", 2, -2);
            h.dragTarget = h.transform;
            h.dragDirection = DragBehaviour.Direction.Horizontal;
            h.horizontalLimits = new Vector2(-2, 2);
            h.symbolRenderer = Kit.Add<SpriteRenderer>(Kit.Child(root, "Symbol", 0, 2));
            h.sphere = Kit.Child(root, "Sphere", 0, 2).transform;
            h.symbols = new[] { Sprite(), Sprite(), Sprite() };
            Kit.Play(root, 36);

            var live = Kit.Live<Level036Holocron>("Holocron");
            // x = 4 is beyond the limit the holocron already sits at, so it stays at 2, plays no
            // Wind sound and shows no symbol.
            Kit.Drag(live.gameObject, new Vector3(4, -2, 0));
            Kit.Wait(0.5f);
            Assert.Equal(0, Played("Wind"));
            Assert.Null(live.symbolRenderer.sprite);
            Assert.Equal(2f, live.transform.localPosition.x, 3);

            // The target -3 is clamped to -2; the left end selects symbols[2] and leaves the
            // sphere at scale 1.
            Kit.Drag(live.gameObject, new Vector3(-3, -2, 0));
            Kit.Wait(0.5f);
            Assert.Same(live.symbols[2], live.symbolRenderer.sprite);
            Assert.Equal(-2f, live.transform.localPosition.x, 3);
            Assert.Equal(1f, live.sphere.localScale.x, 3);

            // The middle selects symbols[1], and the holocron settles at x = 0.05 rather than
            // exactly at the drag target 0.
            Kit.Drag(live.gameObject, new Vector3(0, -2, 0));
            Kit.Wait(0.5f);
            Assert.Same(live.symbols[1], live.symbolRenderer.sprite);
            Assert.Equal(0.05f, live.transform.localPosition.x, 3);
            // Changing symbols alone leaves the exit closed.
            Kit.AssertExitClosed();
        }
    }
}
