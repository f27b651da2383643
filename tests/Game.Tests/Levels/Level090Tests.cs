/*
 * Builds level 90: two planets, each with three orbit positions at x = -1, 0 and 1 on row y = i.
 * Planet0 starts at index 0 and needs 2, while Planet1 starts at 1 and needs 0. Two taps on each
 * planet bring both to their required index, after which Planet0's collider is off and the level
 * completes.
 */
using Game.Levels.Level090;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level090Tests
    {
        [Fact]
        public void PlanetsOnTheirOrbitsOpenTheExit()
        {
            GameObject root = Kit.Level(90);
            Level090Controller c = Obj<Level090Controller>(root, "Sky", 10, 0, false);
            Kit.Add<SpriteRenderer>(c.gameObject);
            c.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, -3));
            c.planets = new Level090Planet[2];
            for (int i = 0; i < 2; i++)
            {
                Level090Planet p = c.planets[i] = Drawn<Level090Planet>(c.gameObject, "Planet" + i);
                p.controller = c;
                p.positions = new Transform[3];
                for (int j = 0; j < 3; j++)
                    p.positions[j] = Kit.Child(c.gameObject, "Orbit" + i + j, j - 1, i).transform;
                p.currentIndex = i;
                p.requiredIndex = 2 - 2 * i;
            }
            c.gameObject.SetActive(false);
            Kit.Play(root, 90);

            c = Kit.Live<Level090Controller>("Sky");
            c.Show();
            Kit.Wait(1);
            Tap("Planet0");
            // One tap moves Planet0 from index 0 onto positions[1] and leaves its collider enabled
            // for further taps.
            Assert.Equal(c.planets[0].positions[1].position, c.planets[0].transform.position);
            Assert.True(c.planets[0].GetComponent<Collider2D>().enabled);
            Tap("Planet0");
            Tap("Planet1");
            Tap("Planet1");
            // Planet1 goes from 1 through 2 and back to 0 in its two taps, wrapping round the
            // three positions; once both match, Planet0's collider is off.
            Assert.False(c.planets[0].GetComponent<Collider2D>().enabled);
            Kit.Wait(4);
            Kit.AssertCompleted(90);
        }
    }
}
