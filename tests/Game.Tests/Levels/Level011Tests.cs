using Game.Components;
using Game.Levels.Level011;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level011Tests
    {
        [Fact]
        public void CuttingTheRopeDropsAndOpensTheBox()
        {
            // Builds level 11 with a hanging box, a hidden opened box that holds a key, a trigger
            // rope tied to both, and a blade. It then moves the blade by hand to check three
            // things: only contact cuts the rope, the cut drops and opens the box, and the key can
            // be tapped into cell 0.
            var root = Kit.Level(11);
            var box = Kit.Child(root, "Box", 0, 1);
            var opened = Kit.Child(root, "BoxOpened", 0, -3);
            Item(opened, "Key");
            opened.SetActive(false);
            var ropeGo = Kit.Child(root, "Rope", 0, 3);
            Kit.Box(ropeGo, 0.2f, 2).isTrigger = true;
            var rope = Kit.Add<Level011Rope>(ropeGo);
            rope.boxTransform = box.transform;
            rope.boxAnimator = Kit.Add<Animator>(box);
            rope.boxOpened = opened;
            Kit.Box(Kit.Child(root, "Blade", 3, 3), 0.5f, 0.5f);
            Kit.Play(root, 11);

            var blade = Kit.Live<Transform>("Blade");
            // At x 1, the 0.5-wide blade spans 0.75 to 1.25. That misses the 0.2-wide rope at x
            // -0.1 to 0.1, so the rope must stay active.
            blade.position = new Vector3(1, 3, 0);
            Kit.Wait(0.1f);
            Assert.True(Kit.Live<Level011Rope>("Rope").gameObject.activeSelf);

            var liveRope = Kit.Live<Level011Rope>("Rope");
            blade.position = new Vector3(0, 3, 0);
            Kit.Wait(0.1f);
            Assert.False(liveRope.gameObject.activeSelf);
            Assert.False(liveRope.boxAnimator.enabled);
            Kit.Wait(0.3f);
            Assert.Equal(-3.38f, liveRope.boxTransform.localPosition.y, 3);
            Assert.True(liveRope.boxOpened.activeSelf);

            var key = Kit.Live<Entity>("Key");
            Kit.Tap(key);
            Assert.Equal(key, Cell(0).GetEntity());
            Kit.AssertExitClosed();
        }
    }
}
