/*
 * Builds level 96: six slots at 60 degree steps on a unit circle, with types 0, 1 and 2 repeating.
 * They are shared among three rings of three slots, and each ring's third slot is the first slot
 * of the next. Every slot starts matching its required type. The test turns ring 1 twice, then
 * ring 2 and ring 0 once each, and the level completes.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using T = Level096Controller.Type;

namespace Game.Tests
{
    public class Level096Tests
    {
        [Fact]
        public void TurningTheRingsBackOpensTheExit()
        {
            GameObject root = Kit.Level(96);
            Level096Controller c = Obj<Level096Controller>(root, "Rings", 10, 0, false);
            c.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, -3));
            Level096Position[] s = new Level096Position[6];
            for (int i = 0; i < 6; i++)
            {
                // 1.047 is about π/3 radians, so slot i sits at angle i · 60° on a circle of
                // radius 1.
                s[i] = Obj<Level096Position>(c.gameObject, "Slot" + i, Mathf.Cos(i * 1.047f), Mathf.Sin(i * 1.047f), false);
                s[i].currentType = s[i].requiredType = (T)(i % 3);
                s[i].figure = Kit.Child(s[i].gameObject, "Figure" + i).transform;
            }
            c.circles = new Level096Controller.Circle[3];
            for (int r = 0; r < 3; r++)
                c.circles[r].positions = new[] { s[2 * r], s[2 * r + 1], s[(2 * r + 2) % 6] };
            c.gameObject.SetActive(false);
            Kit.Play(root, 96);

            c = Kit.Live<Level096Controller>("Rings");
            c.Show();
            Kit.Wait(1);
            Assert.Equal(T.GREEN, c.circles[0].positions[0].currentType);
            c.RotateCircle(1);
            c.RotateCircle(1);
            Kit.Wait(0.4f);
            // After two turns of ring 1, its first slot reads RED instead of the type it was built
            // with.
            Assert.Equal(T.RED, c.circles[1].positions[0].currentType);
            c.RotateCircle(2);
            Kit.Wait(0.4f);
            c.RotateCircle(0);
            Kit.Wait(2.5f);
            Kit.AssertCompleted(96);
        }
    }
}
