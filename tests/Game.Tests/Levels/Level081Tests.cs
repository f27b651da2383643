/*
 * Sets up level 81 with a lever item, a handler that accepts it, spear transforms and a trigger.
 * An empty-handed tap is expected to fire no animator trigger, and a tap with the lever taken
 * fires "Activate". The test then calls PlayLeverSound and UnlockTrigger itself and expects the
 * right spears to end at x 4.5 and the level to complete.
 */
using Game.Components;
using Game.Levels.Level081;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level081Tests
    {
        [Fact]
        public void TheLeverOpensTheSpearsAndTheExit()
        {
            GameObject root = Kit.Level(81);
            Entity lever = Item(root, "Lever", -2);
            Level081Handler h = Obj<Level081Handler>(root, "Handler", 1);
            h.entities = Items(lever);
            h.removeEntityOnUse = true;
            h.animator = Kit.Add<Animator>(h.gameObject);
            h.spearsLeft = Kit.Child(root, "SpearsLeft", -0.1f).transform;
            h.spearsRight = Kit.Child(root, "SpearsRight", 2.75f).transform;
            h.gameColliders = new Collider2D[0];
            h.trigger = Kit.Child(root, "Trigger");
            Kit.Play(root, 81);

            h = Kit.Live<Level081Handler>("Handler");
            Kit.Tap(h);
            Kit.Wait(0.1f);
            Assert.Empty(h.animator.triggers);
            Take("Lever");
            Kit.Tap(h);
            Assert.Equal(new[] { "Activate" }, h.animator.triggers);
            h.PlayLeverSound();
            h.UnlockTrigger();
            Kit.Wait(1.1f);
            // From the starting x of 2.75, the right spears have moved 1.75 to the right.
            Assert.Equal(4.5f, h.spearsRight.localPosition.x, 0.01);
            Kit.AssertCompleted(81);
        }
    }
}
