/*
 * Checks that the level 1 ring counts only its first tap: its collider turns off, the door opens
 * after a delay, and the exit then completes the level.
 */
using Game.Levels.Level001;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level001Tests
    {
        [Fact]
        public void TappingTheRingOpensTheDoorOnce()
        {
            var root = Kit.Level(1);
            Obj<Level001Ring>(root, "Ring");
            Kit.Play(root, 1);

            var live = Kit.Live<Level001Ring>("Ring");
            Kit.Tap(live);
            Assert.False(live.GetComponent<Collider2D>().enabled);
            // The second tap must not count again, so Played("Lever") is still 1.
            Kit.Tap(live);
            Assert.Equal(1, Played("Lever"));
            Kit.Wait(0.6f);
            Assert.Equal(1, Played("OpenDoors"));
            Kit.AssertCompleted(1);
        }
    }
}
