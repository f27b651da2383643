/*
 * Builds level 101: three nodes in a row at x = 0, 1 and 2, with types 1, 1 and 2, linked both
 * ways into a chain. It adds two cubes, each starting at 1 and tied to one edge of the chain. A
 * drag from the board's position by 1.5 leaves Cube0 reading 1. A drag by 2.05 makes Cube1 read OK
 * and shows the active circle, and the level completes.
 */
using System.Collections.Generic;
using Game.Levels.Level101;
using TMPro;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using N = Game.Levels.Level101.Level101MiniGameNode;

namespace Game.Tests
{
    public class Level101Tests
    {
        [Fact]
        public void PathFromStartToFinishEmptiesTheCubes()
        {
            var root = Kit.Level(101);
            var ctrl = Kit.Add<Level101MiniGameController>(Off(Kit.Child(root, "Panel")));
            // The panel gets an 8 by 4 box collider, the surface the drags below start on.
            Kit.Box(ctrl.gameObject, 8, 4);
            ctrl.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, 3));
            ctrl.linePrefab = Kit.Add<Level101MiniGameLine>(Kit.Add<SpriteRenderer>(Kit.Prefab("Line")).gameObject);
            ctrl.linesCacheGroup = Kit.Child(root, "Lines").transform;
            ctrl.activeCircle = Off(Kit.Child(ctrl.gameObject, "Circle"));
            var n = new N[3];
            for (int i = 0; i < 3; i++)
            {
                n[i] = Kit.Add<N>(Kit.Child(ctrl.gameObject, "N" + i, i, 0));
                n[i].controller = ctrl;
                // The cast gives types 1, 1 and 2, so N0 and N1 share a type and only N2 differs.
                n[i].type = (N.Type)(i == 0 ? 1 : i);
                n[i].links = new List<N.Link>();
            }
            ctrl.cubes = new List<Level101MiniGameCube>();
            for (int i = 0; i < 2; i++)
            {
                n[i].links.Add(new N.Link { node = n[i + 1] });
                n[i + 1].links.Add(new N.Link { node = n[i] });
                var cube = Kit.Add<Level101MiniGameCube>(Kit.Add<TextMeshPro>(Kit.Child(ctrl.gameObject, "Cube" + i, i, 2)).gameObject);
                cube.defaultValue = 1;
                // Cube i covers the edge from node i to node i + 1, so Cube0 is N0–N1 and Cube1 is
                // N1–N2.
                cube.links = new List<Level101MiniGameCube.Link> { new Level101MiniGameCube.Link { nodeLeft = n[i], nodeRight = n[i + 1] } };
                ctrl.cubes.Add(cube);
            }
            Kit.Play(root, 101);
            var board = Kit.Live<Level101MiniGameController>("Panel");
            board.Show();
            Kit.Wait(1);

            // This drag ends 1.5 along x from the board's position, and Cube0 must still read 1.
            Kit.Drag(board.gameObject, board.transform.position + new Vector3(1.5f, 0));
            Assert.Equal("1", Kit.Live<TextMeshPro>("Cube0").text);

            Kit.Drag(board.gameObject, board.transform.position + new Vector3(2.05f, 0));
            Assert.Equal("OK", Kit.Live<TextMeshPro>("Cube1").text);
            Assert.True(Live("Circle").activeSelf);
            Kit.Wait(2.1f);
            Kit.AssertCompleted(101);
        }
    }
}
