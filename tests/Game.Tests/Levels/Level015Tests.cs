using Game.Levels.Level015;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level015Tests
    {
        [Fact]
        public void TheStickBreaksTheBricks()
        {
            // Builds level 15 with a stick item and bricks that hide a hole. Tapping the bricks
            // does nothing until the stick is taken. After that, a tap breaks them, shows the hole
            // and plays Hit once.
            var root = Kit.Level(15);
            var stick = Item(root, "Stick", -2, -2);
            var hole = Kit.Child(root, "Hole", 2, 0);
            hole.SetActive(false);
            var bricks = Obj<Level015Bricks>(root, "Bricks", 2, 0);
            bricks.entities = Items(stick);
            bricks.hole = hole;
            bricks.stickEntity = stick;
            bricks.dustParticleSystem = Kit.Add<ParticleSystem>(Kit.Child(bricks.gameObject, "Dust"));
            Kit.Play(root, 15);

            var live = Kit.Live<Level015Bricks>("Bricks");
            // Without the stick, a tap must leave the bricks active.
            Kit.Tap(live);
            Assert.True(live.gameObject.activeSelf);

            Take("Stick");
            Assert.True(live.dustParticleSystem.isPlaying);
            Kit.Tap(live);
            Assert.False(live.gameObject.activeSelf);
            Assert.True(On("Hole"));
            Assert.Equal(1, Played("Hit"));
            Kit.AssertExitClosed();
        }
    }
}
