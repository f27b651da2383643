/*
 * Sets up level 63's web with a broom item beside it, then sweeps across the web twice. The first
 * sweep moves the cursor but leaves the web in place. The second sweep, made after tapping
 * inventory cell 0, completes the level.
 */
using Game.Behaviours;
using Game.Levels.Level063;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level063Tests
    {
        [Fact]
        public void SweepingWithTheBroomClearsTheWeb()
        {
            var root = Kit.Level(63);
            var web = Drawn<Level063Webr>(root, "Web", 0, 1);
            web.GetComponent<Collider2D>().enabled = false;
            web.broomShadow = Kit.Child(root, "Shadow", 2, -2);
            web.dragTarget = Kit.Child(root, "Cursor").transform;
            web.dragDirection = DragBehaviour.Direction.Both;
            web.horizontalLimits = web.verticalLimits = new Vector2(-10, 10);
            Item(root, "Broom", 2, -2);
            Kit.Play(root, 63);

            Pick("Broom");
            var cursor = Live("Cursor").transform;
            // The broom has been picked up but not yet selected, so this sweep moves the cursor
            // and leaves the web active.
            Kit.Drag(Live("Web"), Vector3.down * 2, 120);
            Assert.NotEqual(Vector3.zero, cursor.localPosition);
            Assert.True(Live("Web").activeSelf);
            Kit.Tap(Cell(0));
            Kit.Drag(Live("Web"), Vector3.down * 2, 120);
            Kit.Wait(0.6f);
            Kit.AssertCompleted(63);
        }
    }
}
