/*
 * Plays level 41's item chain. Tapping the cap reveals the key, the chest opens only with the key
 * and then shows a ring, and the skull takes the ring and shows the chain. A tap on the chest
 * before the key is taken must have no effect.
 */
using Game.Behaviours;
using Game.Components;
using Game.Levels.Level041;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level041Tests
    {
        [Fact]
        public void TheKeyOpensTheChestAndTheRingFreesTheChain()
        {
            var root = Kit.Level(41);
            var capGo = Kit.Child(root, "Cap", -3, 2);
            Kit.Box(capGo);
            var opened = Kit.Child(root, "OpenedCap", -3, 2);
            var key = Item(opened, "Key");
            opened.SetActive(false);
            Kit.Add<Level041Cap>(capGo).openedCap = opened;
            var drag = Drawn<Level041Chest>(root, "Chest", 0, -2);
            drag.dragTarget = drag.transform;
            drag.dragDirection = DragBehaviour.Direction.Horizontal;
            // The chest slides horizontally between x = -2 and 3 from its start at 0.
            drag.horizontalLimits = new Vector2(-2, 3);
            var chest = Kit.Add<Level041ChestEntity>(drag.gameObject);
            chest.entities = Items(key);
            chest.openedSprite = Sprite();
            chest.ring = Item(root, "Ring", 0, -2).gameObject;
            chest.ring.SetActive(false);
            var s = Obj<Level041Skull>(root, "Skull", 3, 2);
            s.entities = Items(chest.ring.GetComponent<Entity>());
            s.chain = Kit.Child(root, "Chain", 3, 0);
            s.chain.SetActive(false);
            Kit.Play(root, 41);

            Tap("Cap");
            Kit.Wait(0.4f);
            var liveChest = Kit.Live<Level041ChestEntity>("Chest");
            // The key has not been taken yet, so tapping the chest keeps the ring hidden.
            Kit.Tap(liveChest);
            Assert.False(liveChest.ring.activeSelf);

            Take("Key");
            Kit.Tap(liveChest);
            Assert.True(liveChest.ring.activeSelf);
            // Once the chest opens, its drag component is disabled.
            Assert.False(liveChest.GetComponent<Level041Chest>().enabled);
            Kit.Wait(1.1f);
            // After 1.1 s the chest has moved to x ≈ 2.663, checked to four decimals.
            Assert.Equal(2.663033f, liveChest.transform.localPosition.x, 4);

            Take("Ring");
            var liveSkull = Kit.Live<Level041Skull>("Skull");
            Kit.Tap(liveSkull);
            Assert.True(liveSkull.chain.activeSelf);
            Assert.False(liveSkull.GetComponent<Collider2D>().enabled);
            // Showing the chain leaves the exit closed.
            Kit.AssertExitClosed();
        }
    }
}
