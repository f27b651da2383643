/*
 * Builds level 84's pouring puzzle with bottles of 8, 5 and 3 cells, one control per ordered pair
 * and a target of 4, 4, 0, then solves it by taps. A tap made while a pour is still running is
 * expected to be ignored.
 */
using Game.Levels.Level084;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level084Tests
    {
        [Fact]
        public void PouringFourAndFourOpensTheExit()
        {
            GameObject root = Kit.Level(84);
            Level084Controller c = Obj<Level084Controller>(root, "Panel", 0, 0, false);
            Level084Bottle a = Bottle(c, "A", 8, -1), b = Bottle(c, "B", 5, 0), d = Bottle(c, "C", 3, 1);
            c.bottle = a;
            c.bottles = new[] { a, b, d };
            c.requiredPower = new[] { 4, 4, 0 };
            Control(c, "AB", a, b);
            Control(c, "BC", b, d);
            Control(c, "CA", d, a);
            Kit.Play(root, 84);

            Kit.Wait(1);
            c = Kit.Live<Level084Controller>("Panel");
            Tap("AB");
            Tap("BC", 1, 1);
            // After AB, A holds 3 and B holds 5, and the BC tap sent right after it changed
            // nothing.
            Assert.Equal(3, c.bottles[0].GetPower());
            Assert.Equal(5, c.bottles[1].GetPower());
            Assert.Equal(0, c.bottles[2].GetPower());
            // From (3, 5, 0): BC gives (3, 2, 3), CA (6, 2, 0), BC (6, 0, 2), AB (1, 5, 2), BC (1,
            // 4, 3) and CA (4, 4, 0), the required amounts.
            foreach (string control in new[] { "BC", "CA", "BC", "AB", "BC", "CA" })
                Tap(control, 1, 1);
            Kit.Wait(0.5f);
            Kit.AssertCompleted(84);
        }

        static Level084Bottle Bottle(Level084Controller c, string name, int size, float x)
        {
            Level084Bottle b = Obj<Level084Bottle>(c.gameObject, name, x, 1, false);
            // The size is the number of cell renderers, stacked 0.2 apart upward.
            b.cells = new SpriteRenderer[size];
            for (int i = 0; i < size; i++)
                b.cells[i] = Kit.Add<SpriteRenderer>(Kit.Child(b.gameObject, "Cell" + i, 0, i * 0.2f));
            return b;
        }

        static void Control(Level084Controller c, string name, Level084Bottle src, Level084Bottle dst)
        {
            // The x position comes from the name's first letter: 'A' gives -1, 'B' 0 and 'C' 1.
            Level084Control k = Drawn<Level084Control>(c.gameObject, name, name[0] - 'B', -1);
            k.bottleSrc = src;
            k.bottleDst = dst;
            k.controller = c;
        }
    }
}
