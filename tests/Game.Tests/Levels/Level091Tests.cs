/*
 * Builds level 91: a board with three yellow tiles chained to the head Yellow0 at cells 18, 24 and
 * 30, and an unconnected red tile at 33. The test drags the red tile one cell left and back,
 * checking each time that the old cell is emptied. It then drags the head right, which leaves it
 * in place, and down three steps. The head lands on cell 0 with Yellow2 on 12, the head's collider
 * goes off and the level completes.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level091Tests
    {
        [Fact]
        public void YellowChainInTheFirstColumnOpensTheExit()
        {
            GameObject root = Kit.Level(91);
            Level091Controller c = Obj<Level091Controller>(root, "Board", 10, 0, false);
            c.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, -3));
            Level091Element[] e = new Level091Element[3];
            for (int i = 0; i < 3; i++)
            {
                e[i] = Obj<Level091Element>(c.gameObject, "Yellow" + i);
                e[i].controller = c;
                // Cell ids step by 6, and the three-step downward drag subtracts 18 from each,
                // taking 18, 24 and 30 to 0, 6 and 12.
                e[i].defaultCellId = 18 + 6 * i;
                e[i].connectedElements = new Level091Element[0];
            }
            e[0].connectedElements = new[] { e[1], e[2] };
            Level091Element lone = Obj<Level091Element>(c.gameObject, "Red");
            lone.controller = c;
            lone.defaultCellId = 33;
            lone.connectedElements = new Level091Element[0];
            // Only the yellow tiles' colliders are listed; the head's collider is the one checked
            // after the solve.
            c.elementsColliders = new[] { e[0].GetComponent<Collider2D>(), e[1].GetComponent<Collider2D>(), e[2].GetComponent<Collider2D>() };
            c.gameObject.SetActive(false);
            Kit.Play(root, 91);

            c = Kit.Live<Level091Controller>("Board");
            c.Show();
            Kit.Wait(1);
            // A lone tile moved one cell frees its old cell and can be moved back.
            lone = Kit.Live<Level091Element>("Red");
            Vector3 from = lone.transform.position;
            // A drag of -0.35 along x moves the red tile from cell 33 to 32.
            Kit.Drag(lone.gameObject, from + new Vector3(-0.35f, 0), 1);
            Assert.Equal(32, lone.cell.id);
            Assert.Null(c.cells[33].element);
            Kit.Drag(lone.gameObject, lone.transform.position + new Vector3(0.35f, 0), 1);
            Assert.Equal(33, lone.cell.id);
            Assert.Null(c.cells[32].element);
            Level091Element head = Kit.Live<Level091Element>("Yellow0");
            Vector3 p = head.transform.position;
            // A rightward drag of the head leaves it on cell 18.
            Kit.Drag(head.gameObject, p + new Vector3(0.35f, 0), 1);
            Assert.Equal(18, head.cell.id);
            // A drag of -1.05 in y with 3 as the last argument takes the head to cell 0, 18 below
            // its start.
            Kit.Drag(head.gameObject, p + new Vector3(0, -1.05f), 3);
            Assert.Equal(0, head.cell.id);
            Assert.Equal(12, Kit.Live<Level091Element>("Yellow2").cell.id);
            Assert.False(head.GetComponent<Collider2D>().enabled);
            Kit.Wait(2.1f);
            Kit.AssertCompleted(91);
        }
    }
}
