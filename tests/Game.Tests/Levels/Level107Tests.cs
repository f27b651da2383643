/*
 * Plays level 107: the Tool item opens a wallbox whose revealed door starts a radar minigame, and
 * points hidden in two groups must be tapped group by group while the beam shows them. Group 1
 * starts inactive, so its points can be tapped only after group 0 is done. Each finished group
 * turns on its indicator. A tap that misses the points plays the error sound and hides the
 * progress.
 */
using Game.Levels.Level107;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level107Tests
    {
        [Fact]
        public void OpenedWallboxShowsPointsGroupByGroup()
        {
            var root = Kit.Level(107);
            var tool = Item(root, "Tool", 3, -3);
            var box = Drawn<Level107Wallbox>(root, "Wallbox", -3, -3);
            // The Tool is the wallbox's item, so selecting it and then tapping the box opens the
            // box.
            box.entities = Items(tool);
            box._closedRenderer = Renderer(Kit.Child(box.gameObject, "Closed"));
            box._openedRenderer = Obj<SpriteRenderer>(Off(Kit.Child(box.gameObject, "Opened")), "Door");
            box._openedRenderer.color = Color.clear;
            (box._openedCollider = box._openedRenderer.GetComponent<Collider2D>()).enabled = false;
            var mini = Drawn<Level107Minigame>(root, "Mini", 10, 0);
            mini.GetComponent<BoxCollider2D>().size = new Vector2(6, 6);
            mini._buttonCollider = box._openedCollider;
            // A thin trigger, 0.2 wide and 6 high, shifted up by 3 so it reaches from the radar's
            // centre out to 6 units; this is the beam that shows the points.
            var beam = Kit.Box(Off(Kit.Child(mini.gameObject, "Radar")), 0.2f, 6);
            beam.offset = new Vector2(0, 3);
            beam.isTrigger = true;
            mini._radar = beam.transform;
            mini._radarRenderer = Kit.Add<SpriteRenderer>(beam.gameObject);
            mini.buttonOn = Off(Kit.Child(mini.gameObject, "On"));
            mini._groups = new Level107Group[2];
            mini._indicators = new SpriteRenderer[2];
            for (int g = 0; g < 2; g++)
            {
                var group = mini._groups[g] = Kit.Add<Level107Group>(Kit.Child(mini.gameObject, "G" + g));
                mini._indicators[g] = Kit.Add<SpriteRenderer>(Off(Kit.Child(mini.gameObject, "I" + g)));
                var points = new[] { Drawn<Level107Point>(group.gameObject, "P" + g + 0, -1, g), Drawn<Level107Point>(group.gameObject, "P" + g + 1, 1, g) };
                foreach (var p in points)
                {
                    // Points start fully transparent; the radar check below waits for alpha to
                    // reach 1.
                    p.GetComponent<SpriteRenderer>().color = Color.clear;
                    Kit.Set(p, "_group", group);
                }
                Kit.Set(group, "_points", points);
                Kit.Set(group, "_minigame", mini);
            }
            Off(mini._groups[1].gameObject);
            Off(mini.gameObject);
            Kit.Play(root, 107);

            Take("Tool");
            Tap("Wallbox");
            Kit.Wait(0.5f);
            Assert.True(On("Door"));
            var live = Kit.Live<Level107Minigame>("Mini");
            live.Show();
            Kit.Wait(1.1f);
            Assert.False(live._buttonCollider.enabled);
            var p00 = Kit.Live<SpriteRenderer>("P00");
            live.ActivateRadar();
            float seen = 0;
            // Steps 180 frames, one per pass, and keeps the highest alpha P00 reaches, so the
            // point only has to be fully shown at some moment of the sweep.
            for (int i = 0; i < 180; i++, Host.Frame())
            {
                seen = Mathf.Max(seen, p00.color.a);
            }
            Assert.Equal(1, seen);

            Kit.Tap(p00);
            Kit.Wait(0.3f);
            // A tap on the board but not on a point is a miss: it plays the error sound and turns
            // the already tapped P00 transparent again.
            Kit.Tap(live);
            Kit.Wait(0.3f);
            Assert.Equal("Error", LastSound());
            Assert.Equal(0, p00.color.a);
            for (int g = 0; g < 2; g++)
            {
                Kit.Tap(Kit.Live<Level107Point>("P" + g + 0));
                Kit.Tap(Kit.Live<Level107Point>("P" + g + 1));
                Kit.Wait(0.8f);
                Assert.True(On("I" + g));
            }
            Kit.Wait(1.2f);
            Kit.AssertCompleted(107);
        }
    }
}
