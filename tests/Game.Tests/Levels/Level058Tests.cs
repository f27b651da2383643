/*
 * Builds level 58: two swords on a shield above a hidden key box, a hammer, a sliding chest, a
 * lock needing the key, and a chain needing the hammer that sits over a hidden opened chest with a
 * gem. The test pushes both swords up to free the key, picks up the key and hammer, and slides the
 * chest to the left. It then uses the key on the lock and the hammer on the chain, and picks up
 * the gem. The chain and its collider start disabled, and the lock holds references to both, so
 * the lock is used first.
 */
using Game.Behaviours;
using Game.Components;
using Game.Levels.Level058;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level058Tests
    {
        [Fact]
        public void SwordsKeyAndHammerOpenTheChest()
        {
            var root = Kit.Level(58);
            var shield = Kit.Add<Level058Shield>(Kit.Child(root, "Shield", 0, 1));
            var keyBox = Kit.Child(root, "KeyBox", 0, 0);
            var key = Item(keyBox, "Key");
            shield.keyContainer = Off(keyBox);
            shield.swordLeft = Sword(root, "SwordL", -1, shield);
            shield.swordRight = Sword(root, "SwordR", 1, shield);
            var hammer = Item(root, "Hammer", -2, 3);
            var chest = Obj<Level058Chest>(root, "Chest", 1, -3);
            chest.dragTarget = chest.transform;
            chest.dragDirection = DragBehaviour.Direction.Horizontal;
            chest.horizontalLimits = new Vector2(-2, 2);
            var opened = Kit.Child(root, "Opened", -2, -3);
            Item(opened, "Gem");
            var chain = Obj<Level058Chain>(root, "Chain", -2, -4);
            chain.entities = Items(hammer);
            chain.openedChest = Off(opened);
            chain.chestCollider = chest.GetComponent<Collider2D>();
            chain.enabled = chain.GetComponent<Collider2D>().enabled = false;
            var lockKey = Drawn<Level058ChestLockKey>(root, "Lock", -2, -3.5f);
            lockKey.entities = Items(key);
            lockKey.chainCollider = chain.GetComponent<Collider2D>();
            lockKey.chainBehaviour = chain;
            Kit.Add<Level058ChestLock>(lockKey.gameObject).entities = Items(hammer);
            Kit.Play(root, 58);

            var right = Live("SwordR");
            // Moving the sword one unit up is not enough; it stays enabled.
            Kit.Drag(right, right.transform.position + Vector3.up);
            Assert.True(right.GetComponent<Level058Sword>().enabled);
            foreach (var name in new[] { "SwordL", "SwordR" })
            {
                Kit.Drag(Live(name), Live(name).transform.position + Vector3.up * 3);
            }
            Kit.Wait(1);
            Pick("Key");
            Pick("Hammer");
            var liveChest = Live("Chest");
            // Moving 3 left from x = 1 is clamped at -2, the same x as the lock and the opened
            // chest.
            Kit.Drag(liveChest, liveChest.transform.position + Vector3.left * 3);
            Kit.Wait(0.6f);
            // Slots 0 and 1 hold the key and the hammer, in the order they were picked up.
            Use(0, "Lock");
            Kit.Wait(0.6f);
            Use(1, "Chain");
            Assert.False(liveChest.GetComponent<Collider2D>().enabled);
            var gem = Kit.Live<Entity>("Gem");
            Pick("Gem");
            // The gem lands in inventory cell 2.
            Assert.Same(gem, Cell(2).GetEntity());
        }

        /// <summary>
        /// Makes a sword at (x, -1) with vertical limits -1..1, fromX and toX both set to x, and a
        /// target straight above at y = 5, all linked to the shield.
        /// </summary>
        private static Level058Sword Sword(GameObject root, string name, float x, Level058Shield shield)
        {
            var s = Obj<Level058Sword>(root, name, x, -1);
            s.dragTarget = s.transform;
            s.verticalLimits = new Vector2(-1, 1);
            s.fromX = s.toX = x;
            s.targetPosition = new Vector3(x, 5, 0);
            s.shieldController = shield;
            return s;
        }
    }
}
