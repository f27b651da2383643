using Game.Components;
using Game.Levels.Level015;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit001;

namespace Game.Tests
{
    public class Level015Tests
    {
        [Fact]
        public void TheStickBreaksTheBricks()
        {
            var root = Kit.Level(15);
            var stick = Entity(root, "Stick", -2, -2);
            var hole = Kit.Child(root, "Hole", 2, 0);
            hole.SetActive(false);
            var go = Kit.Child(root, "Bricks", 2, 0);
            Kit.Box(go);
            var bricks = Kit.Add<Level015Bricks>(go);
            bricks.entities = new System.Collections.Generic.List<Entity> { stick };
            bricks.hole = hole;
            bricks.stickEntity = stick;
            bricks.dustParticleSystem = Kit.Add<ParticleSystem>(Kit.Child(go, "Dust"));
            Kit.Play(root, 15);

            var live = Kit.Live<Level015Bricks>("Bricks");
            Kit.Tap(live);
            Assert.True(live.gameObject.activeSelf);

            Take("Stick");
            Assert.True(live.dustParticleSystem.isPlaying);
            Kit.Tap(live);
            Assert.False(live.gameObject.activeSelf);
            Assert.True(Kit.Live<Transform>("Hole").gameObject.activeSelf);
            Assert.Equal(1, Played("Hit"));
            Assert.False(ExitOn());
        }
    }
}
