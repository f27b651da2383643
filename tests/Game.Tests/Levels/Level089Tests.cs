/*
 * Builds level 89: a draggable field with three cells in a row at x = -1, 0 and 1, linked
 * left–right into a chain that starts at Cell0. After the field is shown, horizontal swipes of
 * ±0.3 drive the stroke. A left swipe from the start leaves Cell1 inactive and the first right
 * swipe activates it. The second right swipe turns the field's collider off, and the level
 * completes 2.6 s later.
 */
using Game.Levels.Level089;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using Dir = Game.Levels.Level089.Level089Cell.Direction;

namespace Game.Tests
{
    public class Level089Tests
    {
        [Fact]
        public void OneStrokeThroughEveryCellOpensTheExit()
        {
            GameObject root = Kit.Level(89);
            Level089Field f = Obj<Level089Field>(root, "Field", 10);
            f.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, -3));
            f.horizontalLimits = f.verticalLimits = new Vector2(-0.5f, 0.5f);
            f.dragDirection = Level089Field.Direction.Both;
            Level089Cell[] c = new Level089Cell[3];
            for (int i = 0; i < 3; i++)
            {
                // Cell i sits at x = i - 1, so Cell0, Cell1 and Cell2 are at -1, 0 and 1; each has
                // a View child.
                c[i] = Kit.Add<Level089Cell>(Kit.Child(f.gameObject, "Cell" + i, i - 1));
                Kit.Child(c[i].gameObject, "View");
            }
            Kit.Child(f.gameObject, "Frame");
            c[0].links = new[] { Link(Dir.Right, c[1]) };
            c[1].links = new[] { Link(Dir.Left, c[0]), Link(Dir.Right, c[2]) };
            c[2].links = new[] { Link(Dir.Left, c[1]) };
            f.startCell = c[0];
            // The field is built inactive, then looked up again after Play and shown explicitly
            // before any swipe.
            f.gameObject.SetActive(false);
            Kit.Play(root, 89);

            f = Kit.Live<Level089Field>("Field");
            f.Show();
            Kit.Wait(1);
            Swipe(f, -0.3f);
            Assert.False(Kit.Live<Level089Cell>("Cell1").Activated());
            Swipe(f, 0.3f);
            Assert.True(Kit.Live<Level089Cell>("Cell1").Activated());
            Swipe(f, 0.3f);
            Assert.False(f.GetComponent<Collider2D>().enabled);
            Kit.Wait(2.6f);
            Kit.AssertCompleted(89);
        }

        /// <summary>
        /// Builds one directed link; each neighbour pair above is declared from both sides.
        /// </summary>
        static Level089Cell.Link Link(Dir d, Level089Cell cell)
        {
            return new Level089Cell.Link { direction = d, cell = cell };
        }

        /// <summary>
        /// Drags the field from its own world position by dx along x only, with no vertical
        /// component.
        /// </summary>
        static void Swipe(Level089Field f, float dx)
        {
            Kit.Drag(f.gameObject, f.transform.position + new Vector3(dx, 0));
        }
    }
}
