/*
 * Plays level 109: three dots joined by a white line AB and a red line BC. The test checks that
 * drawing over a line turns it blue, that lifting too early resets the lines, and that one stroke
 * A, B, C, B finishes the level. The red line belongs to two groups, one in each direction, so it
 * must be drawn there and back.
 */
using Game.Levels.Level109;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using L = Game.Levels.Level109.Level109Line.LineColor;

namespace Game.Tests
{
    public class Level109Tests
    {
        [Fact]
        public void OneStrokeThroughTheDotsTurnsEveryLineBlue()
        {
            var root = Kit.Level(109);
            var mini = Kit.Add<Level109Minigame>(Kit.Child(root, "Mini"));
            Kit.Box(mini.gameObject, 6, 4);
            // The colours a line can show; the reset below expects the white line's renderer to be
            // Color.white again.
            mini.colors = new[] { Color.blue, Color.white, Color.red };
            mini.dottedLineRenderer = Renderer(Kit.Child(mini.gameObject, "Dotted"));
            mini.dottedLineTransform = mini.dottedLineRenderer.transform;
            var dots = new Level109Dot[3];
            for (int i = 0; i < 3; i++)
            {
                dots[i] = Kit.Add<Level109Dot>(Kit.Child(mini.gameObject, "D" + i, i * 2 - 2, 0));
            }
            var ab = Line(mini, "AB", L.White);
            var bc = Line(mini, "BC", L.Red);
            mini.groups = new[] { Group(dots[0], dots[1], ab), Group(dots[1], dots[2], bc), Group(dots[2], dots[1], bc) };
            Kit.Play(root, 109);

            var board = Kit.Live<Level109Minigame>("Mini").gameObject;
            var d = new Vector3[3];
            for (int i = 0; i < 3; i++)
            {
                d[i] = Kit.Live<Transform>("D" + i).position;
            }
            var line = Kit.Live<Level109Line>("AB");
            // Only A to B, not yet lifted: AB is blue for now.
            Kit.Stroke(board, false, d[0], d[1]);
            Assert.Equal(L.Blue, line.color);
            // Lifting with lines still undrawn plays the error sound and returns AB to white, in
            // both its state and its renderer.
            Kit.Lift(board);
            Assert.Equal("Error", LastSound());
            Assert.Equal(L.White, line.color);
            Assert.Equal(Color.white, line.GetComponent<SpriteRenderer>().color);

            // The full stroke: A to B, B to C, and back from C to B, covering both BC groups.
            Kit.Stroke(board, true, d[0], d[1], d[2], d[1]);
            Assert.Equal(L.Blue, Kit.Live<Level109Line>("BC").color);
            Kit.Wait(1.7f);
            Kit.AssertCompleted(109);
        }

        static Level109Line Line(Level109Minigame mini, string name, L color)
        {
            var line = Kit.Add<Level109Line>(Renderer(Kit.Child(mini.gameObject, name)).gameObject);
            line.color = color;
            line.controller = mini;
            return line;
        }

        /// <summary>
        /// A group is one directed segment of the stroke, from dotSrc to dotDst, together with the
        /// line it colours.
        /// </summary>
        static Level109Minigame.Group Group(Level109Dot src, Level109Dot dst, Level109Line line)
        {
            return new Level109Minigame.Group { dotSrc = src, dotDst = dst, line = line };
        }
    }
}
