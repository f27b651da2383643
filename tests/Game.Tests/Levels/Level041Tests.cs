using System.Collections.Generic;
using Game.Behaviours;
using Game.Components;
using Game.Levels.Level041;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit001;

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
            var key = Entity(opened, "Key");
            opened.SetActive(false);
            Kit.Add<Level041Cap>(capGo).openedCap = opened;
            var chestGo = Kit.Child(root, "Chest", 0, -2);
            Kit.Box(chestGo);
            Renderer(chestGo);
            var drag = Kit.Add<Level041Chest>(chestGo);
            drag.dragTarget = chestGo.transform;
            drag.dragDirection = DragBehaviour.Direction.Horizontal;
            drag.horizontalLimits = new Vector2(-2, 3);
            var chest = Kit.Add<Level041ChestEntity>(chestGo);
            chest.entities = new List<Entity> { key };
            chest.openedSprite = Sprite();
            chest.ring = Entity(root, "Ring", 0, -2).gameObject;
            chest.ring.SetActive(false);
            var skull = Kit.Child(root, "Skull", 3, 2);
            Kit.Box(skull);
            var s = Kit.Add<Level041Skull>(skull);
            s.entities = new List<Entity> { chest.ring.GetComponent<Entity>() };
            s.chain = Kit.Child(root, "Chain", 3, 0);
            s.chain.SetActive(false);
            Kit.Play(root, 41);

            Kit.Tap(Kit.Live<Level041Cap>("Cap"));
            Kit.Wait(0.4f);
            var liveChest = Kit.Live<Level041ChestEntity>("Chest");
            Kit.Tap(liveChest);
            Assert.False(liveChest.ring.activeSelf);

            Take("Key");
            Kit.Tap(liveChest);
            Assert.True(liveChest.ring.activeSelf);
            Assert.False(liveChest.GetComponent<Level041Chest>().enabled);
            Kit.Wait(1.1f);
            Assert.Equal(2.663033f, liveChest.transform.localPosition.x, 4);

            Take("Ring");
            var liveSkull = Kit.Live<Level041Skull>("Skull");
            Kit.Tap(liveSkull);
            Assert.True(liveSkull.chain.activeSelf);
            Assert.False(liveSkull.GetComponent<Collider2D>().enabled);
            Assert.False(ExitOn());
        }
    }
}
