using Game.Levels.Level017;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit001;

namespace Game.Tests
{
    public class Level017Tests
    {
        [Fact]
        public void LightingTheRequiredCellsOpensTheDoor()
        {
            var root = Kit.Level(17);
            var controller = Kit.Add<Level017Controller>(Kit.Child(root, "Controller"));
            controller.cells = new Level017Cell[3];
            for (int i = 0; i < 3; i++)
            {
                var go = Kit.Child(root, "Cell" + i, i - 1, 0);
                Kit.Box(go);
                Renderer(go).color = new Color(1, 1, 1, 0);
                var c = controller.cells[i] = Kit.Add<Level017Cell>(go);
                c.required = i != 1;
                c.controller = controller;
            }
            Kit.Play(root, 17);

            Kit.Tap(Kit.Live<Level017Cell>("Cell1"));
            Kit.Tap(Kit.Live<Level017Cell>("Cell0"));
            Kit.Tap(Kit.Live<Level017Cell>("Cell2"));
            Kit.Wait(0.3f);
            Assert.Equal(1f, Kit.Live<SpriteRenderer>("Cell1").color.a, 3);
            Assert.False(ExitOn());

            Kit.Tap(Kit.Live<Level017Cell>("Cell1"));
            Kit.Wait(0.3f);
            Assert.Equal(0f, Kit.Live<SpriteRenderer>("Cell1").color.a, 3);
            Assert.False(Kit.Live<Collider2D>("Cell0").enabled);
            Kit.AssertCompleted(17);
        }
    }
}
