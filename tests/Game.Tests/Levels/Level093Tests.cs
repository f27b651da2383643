/*
 * Builds level 93: a weigher with three figure slots and a figures controller with a cache and a
 * prefab. It also makes one handler per figure type, with weights 4, 3, 5 and 8. Picking the Cone
 * is checked through the cache count and the weigher's completed flag, then a weigher tap raises
 * the count. Cube, Cylinder and Ball are tapped next, and the weigher reports completed before the
 * level completes.
 */
using Game.Levels.Level093;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using F = Game.Levels.Level093.Level093FiguresController;

namespace Game.Tests
{
    public class Level093Tests
    {
        [Fact]
        public void FiguresWeighingTwelveBalanceTheScale()
        {
            var root = Kit.Level(93);
            var w = Drawn<Level093Weigher>(root, "Weigher");
            var figs = Kit.Add<F>(Kit.Child(root, "Figures"));
            figs.figuresCacheTransform = Kit.Child(figs.gameObject, "Cache").transform;
            figs.figurePrefab = Kit.Add<Level093Figure>(Kit.Add<SpriteRenderer>(Kit.Prefab("Figure")).gameObject);
            figs.data = new F.FigureData[4];
            w.figuresController = figs;
            w.figuresPositions = new Transform[3];
            for (int i = 0; i < 4; i++)
            {
                var type = (F.FigureType)i;
                // The weight for type i comes from the inline array, so type 0 weighs 4 and type 3
                // weighs 8; three of them, 4 + 3 + 5, sum to 12.
                figs.data[i] = new F.FigureData { type = type, view = Sprite(type.ToString()), weight = new[] { 4, 3, 5, 8 }[i] };
                var h = Obj<Level093FigureHandler>(root, type.ToString(), i - 2, -3);
                h.weigher = w;
                h.controller = figs;
                h.type = type;
                if (i < 3)
                {
                    // Only three slots are made, at x = -1, 0 and 1, one fewer than the figure
                    // types.
                    w.figuresPositions[i] = Kit.Child(w.gameObject, "P" + i, i - 1, -1).transform;
                }
            }
            w.stickTransform = Kit.Child(w.gameObject, "Stick").transform;
            w.weightLeftTransform = Kit.Child(w.gameObject, "Left").transform;
            w.weightRightTransform = Kit.Child(w.gameObject, "Right").transform;
            Kit.Play(root, 93);
            var weigher = Kit.Live<Level093Weigher>("Weigher");
            var cache = Kit.Live<Transform>("Cache");

            Pick("Cone");
            Assert.False(weigher.completed);
            // The cache holds 2 figures before the weigher tap and 3 after it.
            Assert.Equal(2, cache.childCount);
            Kit.Tap(weigher);
            Assert.Equal(3, cache.childCount);

            Kit.Tap(Live("Cube"));
            Kit.Tap(Live("Cylinder"));
            Kit.Tap(Live("Ball"));
            Assert.True(weigher.completed);
            Kit.Wait(3);
            Kit.AssertCompleted(93);
        }
    }
}
