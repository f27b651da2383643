using Game.Levels.Level022;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level022Tests
    {
        [Fact]
        public void ButtonsPressedInSequenceOpenTheDoor()
        {
            // Builds level 22 with four buttons, three of them in a required sequence. A wrong
            // press plays Error and resets the started button to its off color. Pressing the
            // sequence in order solves the level.
            var root = Kit.Level(22);
            var controller = Kit.Add<Level021Controller>(Kit.Child(root, "Controller"));
            controller.sequence = new Level021Button[3];
            for (int i = 0; i < 4; i++)
            {
                var b = Drawn<Level021Button>(root, "Button" + i, i - 2, 0);
                b.colorOn = Color.green;
                b.colorOff = Color.red;
                b.controller = controller;
                if (i < 3)
                {
                    // (i + 1) % 3 puts Button0 second, Button1 third and Button2 first, so the
                    // order is 2, 0, 1. Button3 is in no slot, so pressing it is always wrong.
                    controller.sequence[(i + 1) % 3] = b;
                }
            }
            Kit.Play(root, 22);

            var b0 = Kit.Live<Level021Button>("Button2");
            Kit.Tap(b0);
            Assert.False(b0.GetComponent<Collider2D>().enabled);
            Tap("Button3");
            Assert.Equal(1, Played("Error"));
            Assert.True(b0.GetComponent<Collider2D>().enabled);
            Assert.Equal(Color.red, b0.GetComponent<SpriteRenderer>().color);

            foreach (var n in new[] { 2, 0, 1 })
            {
                Kit.Tap(Kit.Live<Level021Button>("Button" + n));
            }
            Assert.Equal(Color.green, Kit.Live<SpriteRenderer>("Button1").color);
            Kit.AssertCompleted(22);
        }
    }
}
