/*
 * Builds level 75 with a small and a medium stick, one gear source for each size, and top and
 * bottom gear transforms. A medium gear dropped on the small stick is expected to occupy it
 * without being valid, and tapping the stick frees it again. Once each stick holds a gear of its
 * required size, the controller should activate and the level should complete.
 */
using Game.Levels.Level075;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using Size = Game.Levels.Level075.Level075Gear.Size;

namespace Game.Tests
{
    public class Level075Tests
    {
        [Fact]
        public void GearsOnTheirSticksTurnAndOpenTheExit()
        {
            GameObject root = Kit.Level(75);
            Level075Controller c = Obj<Level075Controller>(root, "Gears", 0, 0, false);
            c.bottomGear = Kit.Child(root, "Bottom").transform;
            c.topGear = Kit.Child(root, "Top").transform;
            c.sticks = new[] { Stick(root, "StickS", -1, Size.Small), Stick(root, "StickM", 1, Size.Medium) };
            Source(root, c, "SrcS", -1, Size.Small);
            Source(root, c, "SrcM", 1, Size.Medium);
            Kit.Play(root, 75);

            Level075Stick small = Kit.Live<Level075Stick>("StickS");
            Vector3 s = small.transform.position, m = Kit.Live<Transform>("StickM").position;
            Kit.Drag(Live("SrcM"), s + Vector3.down);
            // The wrong-size gear still occupies the stick, so the stick is neither free nor
            // valid.
            Assert.False(small.Free());
            Assert.False(small.Valid());
            // Tapping the occupied stick clears it, and after 0.3 s it reports free.
            Kit.Tap(small);
            Kit.Wait(0.3f);
            Assert.True(small.Free());
            Kit.Drag(Live("SrcS"), s + Vector3.down);
            Kit.Drag(Live("SrcM"), m + Vector3.down);
            Assert.True(Kit.Live<Level075Controller>("Gears").activated);
            Kit.Wait(3.1f);
            Kit.AssertCompleted(75);
        }

        static Level075Stick Stick(GameObject root, string name, float x, Size size)
        {
            Level075Stick stick = Obj<Level075Stick>(root, name, x, 0, false);
            // The 0.5 radius collider gives the stick an area that taps and dropped gears can hit.
            Kit.Add<CircleCollider2D>(stick.gameObject).radius = 0.5f;
            stick.requiredSize = size;
            stick.rotationSpeed = 30;
            return stick;
        }

        static void Source(GameObject root, Level075Controller c, string name, float x, Size size)
        {
            Level075GearSource src = Obj<Level075GearSource>(root, name, x, -3);
            src.controller = c;
            src.gearPrefab = Kit.Prefab("Gear" + size);
            // The size is set on the prefab, so gears made from it carry the size that the
            // matching stick requires.
            Kit.Add<Level075Gear>(src.gearPrefab).size = size;
            // Both axes allow -5 to 5, which covers the drag targets used above at x of -1 or 1, 1
            // unit below the sticks.
            src.horizontalLimits = src.verticalLimits = new Vector2(-5, 5);
            src.dragDirection = Level075GearSource.Direction.Both;
        }
    }
}
