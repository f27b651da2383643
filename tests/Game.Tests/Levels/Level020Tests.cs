using Game.Levels.Level020;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level020Tests
    {
        [Fact]
        public void TheCodeSeenThroughTheTelescopeOpensTheDoor()
        {
            // Builds level 20 with a keypad set to 1234, a telescope that opens an outside view
            // with its own close button, and a trigger that opens the keyboard. A wrong code plays
            // KeyboardError and keeps the door shut. The right code turns off the keyboard and the
            // telescope and solves the level.
            var root = Kit.Level(20);
            Keypad(root, "1234");
            var tele = Kit.Child(root, "Telescope", -2, 0);
            var outside = Kit.Child(root, "Outside");
            Kit.Box(tele);
            Kit.Add<Level020Telescope>(tele).outsideView = outside;
            Obj<Level020CloseButton>(outside, "Close", 3, 4).outsideView = outside;
            outside.SetActive(false);
            Obj<Level020Keyboard>(root, "Trigger", 2, 0).telescopeCollider = tele.GetComponent<Collider2D>();
            Kit.Play(root, 20);

            Tap("Telescope");
            Assert.True(On("Outside"));
            Tap("Close");
            Assert.False(On("Outside"));
            var kb = Kit.Live<Level020Keyboard>("Trigger");
            Kit.Tap(kb);
            Assert.False(kb.GetComponent<Collider2D>().enabled);
            // The second Type call below relies on the keypad taking input again after this wrong
            // code.
            Type("9999");
            Kit.Wait(3);
            Assert.Equal(1, Played("KeyboardError"));
            Kit.AssertExitClosed();

            Type("1234");
            Kit.Wait(0.6f);
            Assert.False(kb.enabled);
            Assert.False(kb.telescopeCollider.enabled);
            Kit.AssertCompleted(20);
        }
    }
}
