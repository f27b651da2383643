/*
 * Builds level 61's two-cog minigame. Tapping both cogs opens it, and each of its two cells shows
 * one of three sprites. The test taps cells in pairs and expects the button sprite to change and
 * the level to complete once both cells match their required sprites.
 */
using Game.Levels.Level061;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level061Tests
    {
        [Fact]
        public void CogsThenSymbolsComplete()
        {
            var root = Kit.Level(61);
            var mini = Kit.Add<Level061Minigame>(Kit.Child(root, "Mini", 10, 0));
            mini.cellSprites = new[] { Sprite("A"), Sprite("B"), Sprite("C") };
            mini.cogsRequired = 2;
            mini.completedView = Sprite("Done");
            mini.buttonRenderer = Kit.Add<SpriteRenderer>(Kit.Child(root, "Button", 0, -3));
            mini.cells = new Level061Cell[2];
            var target = Kit.Child(root, "Target", 2, 4).transform;
            for (int i = 0; i < 2; i++)
            {
                var c = mini.cells[i] = Drawn<Level061Cell>(mini.gameObject, "C" + i, i, 0);
                c.controller = mini;
                // requiredSpriteID is 2 - i, so C0 needs sprite 2 and C1 needs sprite 1.
                c.requiredSpriteID = 2 - i;
                var cog = Drawn<Level061Cogwheel>(root, "Cog" + i, i - 1, -2);
                cog.moveTargetTransform = target;
                cog.miniGame = mini;
            }
            Off(mini.gameObject);
            Kit.Play(root, 61);

            Kit.Tap(Live("Cog0"));
            Kit.Tap(Live("Cog1"));
            Kit.Wait(3);
            var live = Kit.Live<Level061Minigame>("Mini");
            // The first pair of taps leaves C1 on sprite 2 rather than its required 1, so the
            // minigame stays enabled.
            Tap("C1", 2, 0.3f);
            Assert.Same(live.cellSprites[2], Live("C1").GetComponent<SpriteRenderer>().sprite);
            Assert.True(live.enabled);
            Tap("C0", 2, 0.3f);
            // Two more taps on each cell bring both to their required sprites.
            Tap("C1", 2, 0.3f);
            Assert.Same(mini.completedView, live.buttonRenderer.sprite);
            Kit.Wait(2.2f);
            Kit.AssertCompleted(61);
        }
    }
}
