/*
 * Plays level 106, where a draggable key is set in a separate minigame of two turning parts and
 * then dragged into a keyhole. Each hole opens only when the parts match that hole's code. The
 * test first shows a wrong drag being refused. Then, for each hole, it opens the minigame, turns
 * the parts, hides the minigame and drags the key in.
 */
using Game.Levels.Level106;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level106Tests
    {
        [Fact]
        public void KeySetToEachCodeOpensEveryHole()
        {
            var root = Kit.Level(106);
            var ctrl = Kit.Add<Level106Controller>(Kit.Child(root, "Ctrl"));
            var key = Drawn<Level106Key>(root, "Key", 0, -3);
            key.dragTarget = key.transform;
            key.dragDirection = Level106Key.Direction.Both;
            key.horizontalLimits = key.verticalLimits = new Vector2(-4, 4);
            var mini = Kit.Add<Level106KeyMinigame>(Off(Kit.Child(root, "Mini", 10, 0)));
            mini._keyCollider = key.GetComponent<Collider2D>();
            Kit.Set(mini, "_parts", new[] { Drawn<Level106KeyPart>(mini.gameObject, "Part0", -1.5f), Drawn<Level106KeyPart>(mini.gameObject, "Part1", 1.5f) });
            // Each hole's code gives the quarter-turn setting wanted for Part0 and Part1.
            var codes = new[] { new byte[] { 1, 0 }, new byte[] { 2, 3 } };
            ctrl._locks = new Level106Keyhole[2];
            for (int h = 0; h < 2; h++)
            {
                var hole = ctrl._locks[h] = Drawn<Level106Keyhole>(root, "Hole" + h, h * 4 - 2, 2);
                Kit.Set(hole, "_key", mini);
                Kit.Set(hole, "_requirements", codes[h]);
                Kit.Set(hole, "_renderers", new[] { hole.GetComponent<SpriteRenderer>() });
                Kit.Set(hole, "_controller", ctrl);
            }
            ctrl._sticks = new[] { Renderer(Kit.Child(root, "Stick")) };
            Kit.Set(key, "_keyMinigame", mini);
            // The key's holes and the controller's locks are the same array.
            Kit.Set(key, "_holes", ctrl._locks);
            Kit.Play(root, 106);

            var live = Kit.Live<Level106Key>("Key");
            var at = live.transform.position;
            var holes = Kit.Live<Level106Controller>("Ctrl")._locks;
            Kit.Drag(live.gameObject, holes[0].transform.position);
            Assert.Equal("Error", LastSound());
            Assert.False(holes[0].Unlocked());
            // A refused drag sends the key back to where it started.
            Assert.Equal(at, live.transform.position);

            // Turns are added to the setting left from the previous hole. Part0 goes to 1, then 1
            // + 1 = 2, and Part1 goes to 0, then 0 + 3 = 3, which gives the codes {1, 0} and {2,
            // 3}.
            int[] turns = { 1, 0, 1, 3 };
            for (int h = 0; h < 2; h++)
            {
                Kit.Tap(live);
                Kit.Wait(1.1f);
                Kit.Turn(Live("Part0"), 0, turns[h * 2] * 90);
                Kit.Turn(Live("Part1"), 0, turns[h * 2 + 1] * 90);
                Kit.Live<Level106KeyMinigame>("Mini").Hide();
                Kit.Wait(1.1f);
                Kit.Drag(live.gameObject, holes[h].transform.position);
                Assert.True(holes[h].Unlocked());
            }
            Kit.Wait(1.5f);
            Kit.AssertCompleted(106);
        }
    }
}
