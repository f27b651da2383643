/*
 * Builds level 86's field with one golden block of size 1 at cell 5 that can be dragged both ways,
 * plus a shadow, a button collider and the collider list. Dragging the block up and then down is
 * expected to change its cell. At cell 1 the block should lock and the level should complete.
 */
using Game.Levels.Level086;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level086Tests
    {
        [Fact]
        public void SlidingTheGoldenBlockToItsCellOpensTheExit()
        {
            GameObject root = Kit.Level(86);
            Level086Field f = Obj<Level086Field>(root, "Field", 0, 8.5f, false);
            f.shadowRenderer = Kit.Add<SpriteRenderer>(Kit.Child(root, "Shadow"));
            f.shadowRenderer.gameObject.SetActive(false);
            f.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3));
            f.goldenBlock = Obj<Level086Block>(f.gameObject, "Golden", 0.34f, -1.36f);
            f.goldenBlock.transform.localPosition += new Vector3(0, 0, -0.1f);
            f.goldenBlock.size = 1;
            f.goldenBlock.cellID = 5;
            f.goldenBlock.field = f;
            f.goldenBlock.dragTarget = f.goldenBlock.transform;
            f.goldenBlock.dragDirection = Level086Block.Direction.Both;
            f.blocks = new[] { f.goldenBlock };
            f.blocksColliders = new[] { f.goldenBlock.GetComponent<Collider2D>() };
            Kit.Play(root, 86);

            Level086Block g = Kit.Live<Level086Block>("Golden");
            g.field.Show();
            Kit.Wait(1);
            Vector3 p = g.transform.position;
            Kit.Drag(g.gameObject, p + new Vector3(0, 0.68f));
            Kit.Wait(0.2f);
            Assert.Equal(7, g.cellID);
            // At cell 7 the block is still draggable.
            Assert.True(g.GetComponent<Collider2D>().enabled);
            // Both drags target points relative to the original position p. A drag of 0.68 up
            // gives cell 7 and 1.36 down gives cell 1, so each 0.68 step changes the ID by 2.
            Kit.Drag(g.gameObject, p + new Vector3(0, -1.36f));
            Kit.Wait(0.2f);
            Assert.Equal(1, g.cellID);
            Assert.False(g.GetComponent<Collider2D>().enabled);
            Kit.Wait(1);
            Kit.AssertCompleted(86);
        }
    }
}
