using Game.Levels.Level020;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit001;

namespace Game.Tests
{
    public class Level020Tests
    {
        [Fact]
        public void TheCodeSeenThroughTheTelescopeOpensTheDoor()
        {
            var root = Kit.Level(20);
            Keypad(root, "1234");
            var tele = Kit.Child(root, "Telescope", -2, 0);
            var outside = Kit.Child(root, "Outside");
            Kit.Box(tele);
            Kit.Add<Level020Telescope>(tele).outsideView = outside;
            var close = Kit.Child(outside, "Close", 3, 4);
            Kit.Box(close);
            Kit.Add<Level020CloseButton>(close).outsideView = outside;
            outside.SetActive(false);
            var trigger = Kit.Child(root, "Trigger", 2, 0);
            Kit.Box(trigger);
            Kit.Add<Level020Keyboard>(trigger).telescopeCollider = tele.GetComponent<Collider2D>();
            Kit.Play(root, 20);

            Kit.Tap(Kit.Live<Level020Telescope>("Telescope"));
            Assert.True(Kit.Live<Transform>("Outside").gameObject.activeSelf);
            Kit.Tap(Kit.Live<Level020CloseButton>("Close"));
            Assert.False(Kit.Live<Transform>("Outside").gameObject.activeSelf);
            var kb = Kit.Live<Level020Keyboard>("Trigger");
            Kit.Tap(kb);
            Assert.False(kb.GetComponent<Collider2D>().enabled);
            Type("9999");
            Kit.Wait(3);
            Assert.Equal(1, Played("KeyboardError"));
            Assert.False(ExitOn());

            Type("1234");
            Kit.Wait(0.6f);
            Assert.False(kb.enabled);
            Assert.False(kb.telescopeCollider.enabled);
            Kit.AssertCompleted(20);
        }
    }
}
