/*
 * Builds level 87 in code and plays it: three baffles, each held by two nuts that accept the
 * spanner, all report to one door controller. The test taps a nut before and after taking the
 * spanner, then taps all six nuts. It expects the exit to be closed 1.1 s later and the level to
 * be completed after a further 1.1 s.
 */
using Game.Components;
using Game.Levels.Level087;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level087Tests
    {
        [Fact]
        public void UnscrewingEveryNutDropsTheBafflesAndOpensTheExit()
        {
            GameObject root = Kit.Level(87);
            Entity spanner = Item(root, "Spanner", 3);
            Level087Controller c = Kit.Add<Level087Controller>(Kit.Child(root, "Door"));
            for (int i = 0; i < 3; i++)
            {
                Level087Baffle b = Obj<Level087Baffle>(root, "Baffle" + i, 0, i, false);
                Kit.Add<SpriteRenderer>(b.gameObject);
                b.controller = c;
                for (int j = 0; j < 2; j++)
                {
                    // Nut names run 0 to 5 across baffles through 2 * i + j, and x is j - 0.5, so
                    // each baffle's pair sits at -0.5 and 0.5 of its parent.
                    Level087Nut n = Obj<Level087Nut>(b.gameObject, "Nut" + (2 * i + j), j - 0.5f);
                    n.baffle = b;
                    n.transformTarget = n.transform;
                    n.entities = Items(spanner);
                }
            }
            Kit.Play(root, 87);

            // The first tap happens before the spanner is taken; afterwards Nut0 must report On
            // while its z rotation is still 0.
            Tap("Nut0");
            Take("Spanner");
            Assert.True(On("Nut0"));
            Assert.Equal(0, Kit.Live<Transform>("Nut0").eulerAngles.z, 0.01);
            for (int i = 0; i < 6; i++)
                Tap("Nut" + i);
            Kit.Wait(1.1f);
            Kit.AssertExitClosed();
            Kit.Wait(1.1f);
            Kit.AssertCompleted(87);
        }
    }
}
