/*
 * Builds level 85's hidden 5×5 tile panel, where only the diagonal tiles need ID 1, then sets
 * those tiles along with a stray Tile1. While Tile1 is wrong, the tiles stay tappable. Tapping
 * Tile1 once more is expected to lock them, raise the tip to y 7.7 and complete the level.
 */
using Game.Levels.Level085;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level085Tests
    {
        [Fact]
        public void SettingEveryTileOpensTheExit()
        {
            GameObject root = Kit.Level(85);
            Level085Controller c = Obj<Level085Controller>(root, "Panel", 10, 0, false);
            c.cellSprites = new Sprite[2];
            c.tip = Kit.Child(root, "Tip").transform;
            for (int i = 0; i < 25; i++)
            {
                Level085Cell cell = Drawn<Level085Cell>(c.gameObject, "Tile" + i, i % 5 - 2, i / 5 - 2);
                cell.controller = c;
                // i % 6 == 0 holds for 0, 6, 12, 18 and 24, the tiles whose column i % 5 equals
                // their row i / 5.
                cell.requiredID = i % 6 == 0 ? 1 : 0;
            }
            Kit.Play(root, 85);

            c = Kit.Live<Level085Controller>("Panel");
            c.Show();
            Kit.Wait(1);
            Tap("Tile1");
            for (int i = 0; i < 25; i += 6)
                Tap("Tile" + i);
            Assert.False(c.cells[1].Valid());
            Assert.True(c.cells[0].GetComponent<Collider2D>().enabled);
            // The second tap on Tile1 is expected to make every tile valid, after which their
            // colliders turn off.
            Tap("Tile1");
            Assert.False(c.cells[0].GetComponent<Collider2D>().enabled);
            Kit.Wait(5.1f);
            Assert.Equal(7.7f, c.tip.localPosition.y, 0.01);
            Kit.AssertCompleted(85);
        }
    }
}
