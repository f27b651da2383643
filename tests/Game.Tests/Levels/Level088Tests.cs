/*
 * Builds level 88: a blade on a pivot, a target that accepts the revolver and removes it on use,
 * and a bridge whose collider starts disabled. The test taps the bridge before the shot, takes the
 * revolver and taps the target. It expects the bridge collider to be on, after which a second
 * bridge tap completes the level.
 */
using Game.Components;
using Game.Levels.Level088;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level088Tests
    {
        [Fact]
        public void ShootingTheBladeFreesTheBridgeAndOpensTheExit()
        {
            GameObject root = Kit.Level(88);
            Entity gun = Item(root, "Revolver", -3);
            GameObject pivot = Kit.Add<Level088Blade>(Kit.Child(root, "Pivot", 0, 3)).gameObject;
            Level088Target t = Obj<Level088Target>(root, "Target", 1, 2);
            t.entities = Items(gun);
            t.removeEntityOnUse = true;
            t.bladeTransform = Kit.Child(pivot, "Blade", 0, -1).transform;
            t.revolverTransform = Kit.Child(root, "Gun").transform;
            t.revolverAnimator = Kit.Add<Animator>(t.revolverTransform.gameObject);
            // The gun object starts inactive and the bridge collider starts off, so the enabled
            // check after the target tap shows a change the shot made.
            t.revolverTransform.gameObject.SetActive(false);
            t.levelTransform = Kit.Child(root, "Room").transform;
            t.rockTransform = Kit.Child(root, "Rock").transform;
            Level088Bridge bridge = Obj<Level088Bridge>(root, "Bridge", 1, -1);
            t.bridgeCollider = bridge.GetComponent<Collider2D>();
            t.bridgeCollider.enabled = false;
            Kit.Play(root, 88);

            bridge = Kit.Live<Level088Bridge>("Bridge");
            Kit.Tap(bridge);
            Take("Revolver");
            // Tapping the bridge before the shot leaves it at its built local position (1, -1, 0).
            Assert.Equal(new Vector3(1, -1, 0), bridge.transform.localPosition);
            Tap("Target", 1, 2.8f);
            Assert.True(bridge.GetComponent<Collider2D>().enabled);
            Kit.Tap(bridge);
            Kit.Wait(1.1f);
            Kit.AssertCompleted(88);
        }
    }
}
