using Game.Levels.Level014;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level014Tests
    {
        [Fact]
        public void BothHandlesPulledTogetherOpenTheDoor()
        {
            // Builds level 14 with two handles sharing one controller. It checks that a single
            // pulled handle swings back to rest, and that pulling both in quick succession locks
            // them and solves the level.
            var root = Kit.Level(14);
            var controller = Kit.Add<Level014Controller>(Kit.Child(root, "Controller"));
            controller.handles = new Level014Handle[2];
            for (int i = 0; i < 2; i++)
            {
                controller.handles[i] = Obj<Level014Handle>(root, "Handle" + i, i * 4 - 2, 0);
                controller.handles[i].controller = controller;
            }
            Kit.Play(root, 14);

            var a = Kit.Live<Level014Handle>("Handle0");
            var b = Kit.Live<Level014Handle>("Handle1");
            // Presses the rim at 90 degrees and drags to 150 in six 10-degree steps, which is a
            // 60-degree pull.
            Kit.Turn(a.gameObject, 90, 150);
            Kit.Wait(0.6f);
            Assert.Equal(0f, Mathf.DeltaAngle(a.transform.localEulerAngles.z, 0), 2);
            Kit.AssertExitClosed();

            Kit.Turn(a.gameObject, 90, 150);
            // No wait separates the two pulls, so a is still turned when b is pulled, and a then
            // stays at 60 degrees.
            Kit.Turn(b.gameObject, 90, 30);
            Assert.False(b.enabled);
            Assert.False(a.GetComponent<Collider2D>().enabled);
            Kit.Wait(0.6f);
            Assert.Equal(60f, a.transform.localEulerAngles.z, 2);
            Kit.AssertCompleted(14);
        }
    }
}
