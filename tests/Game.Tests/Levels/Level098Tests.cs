/*
 * Builds level 98: a box opened with the key, then a ring of nine cells in which cell 0 is empty.
 * Every other cell i holds symbol i - 1, which is also its required symbol. Nine links join
 * neighbours in ring order, wrapping round. After the box is replaced by its opened view, the test
 * taps C2, which is not next to the empty cell, and its symbol stays put. It then taps nine cells
 * so the gap travels once round the ring, checks that S5 is over C5, and the level completes.
 */
using Game.Levels.Level098;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using M = Game.Levels.Level098.Level098Minigame;

namespace Game.Tests
{
    public class Level098Tests
    {
        [Fact]
        public void KeyOpensTheBoxAndSlidingRestoresTheSymbols()
        {
            var root = Kit.Level(98);
            var box = Drawn<Level098Box>(root, "Box", -3, 3);
            box.entities = Items(Item(root, "Key", 3, 3));
            box.openedBoxRenderer = Kit.Add<SpriteRenderer>(Off(Kit.Child(root, "Opened", -3, 3)));
            box.openedBoxRenderer.color = new Color(1, 1, 1, 0);
            var game = Kit.Add<M>(Off(Kit.Child(root, "Panel")));
            game.buttonCollider = Kit.Box(Kit.Child(root, "Button", 0, 4));
            game.cells = new Level098Cell[9];
            game.links = new M.Link[9];
            // The ring lists cells in placement order; cell ring[k] sits at 40 · k degrees on
            // radius 2, so C5 is at 40° and C4 at 320°.
            var ring = new[] { 0, 5, 1, 2, 6, 7, 3, 8, 4 };
            for (int k = 0; k < 9; k++)
            {
                int i = ring[k];
                var p = Quaternion.Euler(0, 0, 40 * k) * Vector3.right * 2;
                var c = game.cells[i] = Obj<Level098Cell>(game.gameObject, "C" + i, p.x, p.y);
                c.controller = game;
                // Cell 0 is the gap, with SymbolNone and no symbol transform; cell i holds symbol
                // i - 1.
                c.currentSymbol = c.requiredSymbol = i == 0 ? M.Symbol.SymbolNone : (M.Symbol)(i - 1);
                c.symbolTransform = i == 0 ? null : Kit.Add<SpriteRenderer>(Kit.Child(game.gameObject, "S" + i, p.x, p.y)).transform;
            }
            for (int k = 0; k < 9; k++)
            {
                var l = game.cells[ring[k]];
                var r = game.cells[ring[(k + 1) % 9]];
                // Link k pairs ring[k] with ring[k + 1]; the last one joins ring[8] = 4 back to
                // ring[0] = 0.
                game.links[k] = new M.Link { cellLeft = l.transform, cellRight = r.transform, cellItemLeft = l, cellItemRight = r, path = new Vector3[0] };
            }
            Kit.Play(root, 98);

            Pick("Key");
            Use(0, "Box");
            Kit.Wait(0.5f);
            Assert.False(Live("Box").activeSelf);
            Assert.True(Live("Opened").activeSelf);

            Kit.Live<M>("Panel").Show();
            Kit.Wait(1);
            var c2 = Kit.Live<Level098Cell>("C2");
            var symbol = c2.currentSymbol;
            // C2's ring neighbours are 1 and 6, not the empty cell 0, and its symbol is expected
            // to be unchanged.
            Kit.Tap(c2);
            Kit.Wait(0.6f);
            Assert.Equal(symbol, c2.currentSymbol);

            // This is reverse ring order starting beside cell 0, so each tapped cell is next to
            // the current gap, and the last tap on 0 closes the loop.
            foreach (int i in new[] { 4, 8, 3, 7, 6, 2, 1, 5, 0 })
            {
                Kit.Tap(Live("C" + i));
                Kit.Wait(0.6f);
            }
            // S5 must end within 0.01 of C5's position.
            Assert.True(Vector3.Distance(Live("C5").transform.position, Live("S5").transform.position) < 0.01f);
            Kit.Wait(2.1f);
            Kit.AssertCompleted(98);
        }
    }
}
