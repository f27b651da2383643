/*
 * Builds level 80's box of four cells with three covers, pairs each cell with cells[i ^ 1], and
 * starts the box hidden. A mismatched pair is expected to turn face down again and a matched pair
 * to stay. The last pair should show the completed cover, play Success once and complete the
 * level.
 */
using Game.Levels.Level080;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level080Tests
    {
        [Fact]
        public void MatchingEveryPairOpensTheExit()
        {
            GameObject root = Kit.Level(80);
            Level080Controller c = Obj<Level080Controller>(root, "Box", 10, 0, false);
            Kit.Add<SpriteRenderer>(c.gameObject);
            c.coverClosed = Kit.Add<SpriteRenderer>(Kit.Child(c.gameObject, "Closed"));
            c.coverOpened = Kit.Add<SpriteRenderer>(Kit.Child(c.gameObject, "Opened"));
            c.coverCompleted = Kit.Add<SpriteRenderer>(Kit.Child(c.gameObject, "Completed"));
            c.coverCompleted.gameObject.SetActive(false);
            c.cells = new Level080Cell[4];
            for (int i = 0; i < 4; i++)
            {
                c.cells[i] = Drawn<Level080Cell>(c.gameObject, "Cell" + i, i - 2);
                c.cells[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                c.cells[i].controller = c;
            }
            for (int i = 0; i < 4; i++)
                c.cells[i].linkedCell = c.cells[i ^ 1];
            c.gameObject.SetActive(false);
            Kit.Play(root, 80);

            c = Kit.Live<Level080Controller>("Box");
            c.Show();
            Kit.Wait(1);
            Tap("Cell0");
            // Cell0 and Cell2 belong to different pairs.
            Tap("Cell2", 1, 0.3f);
            Assert.True(c.cells[0].GetComponent<Collider2D>().enabled);
            // After the mismatch, Cell0 can be tapped again and is transparent once more.
            Assert.Equal(0, c.cells[0].GetComponent<SpriteRenderer>().color.a);
            Tap("Cell0", 1, 0.3f);
            Tap("Cell1", 1, 0.3f);
            // The last pair tapped within the 0.2 s highlight: the level completes once.
            Tap("Cell3");
            Tap("Cell2", 1, 1.4f);
            Assert.True(c.coverCompleted.gameObject.activeSelf);
            Assert.Equal(1, Played("Success"));
            Kit.AssertCompleted(80);
        }
    }
}
