/*
 * Builds level 57's 2×2 tile puzzle behind a picture, with each tile first showing its own
 * required sprite. Tapping the picture opens the puzzle. The test checks that tapping the same
 * tile twice rotates it a quarter turn. It then solves the puzzle by swapping each tile with the
 * one holding its required sprite and turning every tile back to rotation 0, and expects the
 * completed picture sprite.
 */
using Game.Levels.Level057;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level057Tests
    {
        [Fact]
        public void SwapAndRotateTilesCompletesThePicture()
        {
            var root = Kit.Level(57);
            var picture = Drawn<Level057Picture>(root, "Picture", -2, 3);
            var ctrl = Kit.Add<Level057Controller>(Kit.Child(root, "Ctrl", 10, 0));
            picture.controller = ctrl;
            ctrl.pictureRenderer = picture.GetComponent<SpriteRenderer>();
            ctrl.completedPictureSprite = Sprite("Done");
            var shadow = Kit.Add<SpriteRenderer>(Off(Kit.Child(root, "Shadow")));
            ctrl.cells = new Level057Cell[4];
            for (int i = 0; i < 4; i++)
            {
                // Cells are laid out by i % 2 and i / 2: Cell0 at (0,0), Cell1 at (1,0), Cell2 at
                // (0,1) and Cell3 at (1,1).
                var c = ctrl.cells[i] = Drawn<Level057Cell>(ctrl.gameObject, "Cell" + i, i % 2, i / 2);
                c.GetComponent<SpriteRenderer>().sprite = c._requiredSprite = Sprite("Tile" + i);
                c.shadowRenderer = shadow;
                c.controller = ctrl;
            }
            Off(ctrl.gameObject);
            Kit.Play(root, 57);

            Kit.Tap(Live("Picture"));
            // The solving loops below read sprites and rotations at run time instead of assuming
            // the setup layout.
            Kit.Wait(1.6f);
            var live = Kit.Live<Level057Controller>("Ctrl");
            var cells = live.cells;
            int r = cells[0].Rotation;
            Two(cells[0], cells[0]);
            // Rotation counts quarter turns modulo 4, so, for example, 3 goes to 0.
            Assert.Equal((r + 1) % 4, cells[0].Rotation);
            Assert.True(live.enabled);

            foreach (var c in cells)
            {
                if (c.CellSprite != c._requiredSprite)
                {
                    // Array.Find picks the cell currently showing this cell's required sprite, and
                    // swapping the two puts that sprite in place.
                    Two(c, System.Array.Find(cells, o => o.CellSprite == c._requiredSprite));
                }
            }
            foreach (var c in cells)
            {
                // The loop ends because each double tap adds one quarter turn, as asserted above,
                // so at most three passes reach 0.
                while (c.Rotation != 0)
                {
                    Two(c, c);
                }
            }
            Kit.Wait(1.6f);
            Assert.Same(ctrl.completedPictureSprite, live.pictureRenderer.sprite);
            Kit.AssertCompleted(57);
        }

        private static void Two(Component a, Component b)
        {
            Kit.Tap(a);
            Kit.Wait(0.25f);
            Kit.Tap(b);
            Kit.Wait(0.5f);
        }
    }
}
