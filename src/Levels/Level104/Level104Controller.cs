/*
 * Runs the grid-of-pipes puzzle. Awake gathers the child cells, links each one to its grid
 * neighbours and flips a random subset. Every tile flip calls Check, which runs a depth-first
 * search from each lamp cell back to energyCell and switches each lamp to match. On a full set,
 * Check disables the tiles and slides the panel away before completing the level. Show brings the
 * panel in and disables the button that opened it.
 */
using DG.Tweening;
using Game.Managers;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Levels.Level104
{
    public class Level104Controller : MonoBehaviour
    {
        List<Level104Cell> cells;

        public Level104Cell[] lampCells;
        public GameObject[] lamps;
        public Level104Cell energyCell;
        public Collider2D buttonCollider;

        void Awake()
        {
            cells = new List<Level104Cell>();

            for (var i = 0; i < transform.childCount; i++)
            {
                // Child order sets grid order, so the scene hierarchy must list cells row by row.
                var cell = transform.GetChild(i).GetComponent<Level104Cell>();

                if (cell != null)
                {
                    cells.Add(cell);
                }
            }

            const int size = 6;

            for (var i = 0; i < cells.Count; i++)
            {
                // Converts an index to a grid position with six cells per row. For example, i = 8
                // gives row 1, column 2, linked Top to 14, Bottom to 2, Right to 9 and Left to 7.
                var row = i / size;
                var column = i - row * size;

                // Top points to a higher index, so row 0 is the bottom row. A Top link from row 4
                // reaches index i + 6, up to 35, which needs 36 cells.
                if (row + 1 < size)
                {
                    cells[i].links.Add(new Level104Cell.Link() { direction = Level104Cell.Direction.Top, cell = cells[i + size] });
                }

                if (row - 1 >= 0)
                {
                    cells[i].links.Add(new Level104Cell.Link() { direction = Level104Cell.Direction.Bottom, cell = cells[i - size] });
                }

                if (column + 1 < size)
                {
                    cells[i].links.Add(new Level104Cell.Link() { direction = Level104Cell.Direction.Right, cell = cells[i + 1] });
                }

                if (column - 1 >= 0)
                {
                    cells[i].links.Add(new Level104Cell.Link() { direction = Level104Cell.Direction.Left, cell = cells[i - 1] });
                }
            }

            for (var i = 0; i < cells.Count; i++)
            {
                // Random.Range(0, 2) on ints returns 0 or 1 and is drawn again on each pass. j = 1
                // can never be below it, so each cell flips at most once, with even odds.
                for (var j = 0; j < Random.Range(0, 2); j++)
                {
                    cells[i].SwitchConfiguration();
                }
            }
        }

        public void Check()
        {
            var soundPlayed = false;
            var win = true;

            for (var i = 0; i < lampCells.Length; i++)
            {
                // Each search starts at a lamp cell, with Top (the lamp's side) passed as the
                // excluded side, and walks back toward energyCell.
                var connected = CheckConnections(
                    lampCells[i],
                    Level104Cell.Direction.Top,
                    0);

                // The lamp cell must also be open at Top, toward its lamp, to count.
                if (connected && !lampCells[i].DirectionOpened(Level104Cell.Direction.Top))
                {
                    connected = false;
                }

                // The sound plays at most once per Check, and only for a lamp that was off.
                if (connected && !lamps[i].activeSelf && !soundPlayed)
                {
                    AudioManager.Instance.PlaySound("Electricity");
                    soundPlayed = true;
                }

                // lamps is indexed like lampCells.
                lamps[i].SetActive(connected);

                if (!connected)
                {
                    win = false;
                }
            }

            // With no lamp cells, the loop leaves win true.
            if (win)
            {
                for (var i = 0; i < cells.Count; i++)
                {
                    cells[i].TurnOff();
                }

                AudioManager.Instance.PlaySound("Success");

                transform.DOLocalMoveX(10f, 1f).OnComplete(() =>
                {
                    gameObject.SetActive(false);

                    AudioManager.Instance.PlaySound("OpenDoors");
                    Game.Managers.GameManager.Instance.CompleteLevel();
                }).SetEase(Ease.InBack).SetDelay(0.2f).OnStart(() => {
                    AudioManager.Instance.PlaySound("Toggle");
                });
            }
        }

        public bool CheckConnections(Level104Cell cell, Level104Cell.Direction incomeDirection, int iteration)
        {
            // There is no visited set, so paths may loop back. The depth cap of 72 ends such walks
            // and also rejects any path that needs more steps.
            const int max = 12 * 6;

            if (iteration >= max) return false;

            // Reaching energyCell counts only if it is open at Bottom.
            if (cell.Equals(energyCell) && cell.DirectionOpened(Level104Cell.Direction.Bottom))
            {
                return true;
            }

            for (var i = 0; i < cell.links.Count; i++)
            {
                var direction = cell.links[i].direction;

                // Skips the side the search arrived from so it does not step straight back.
                if (incomeDirection == direction) continue;

                if (cell.DirectionOpened(direction))
                {
                    // Both sides of the shared edge must be open. The neighbour is then searched
                    // with the reversed direction as its excluded side.
                    if (cell.links[i].cell.CanConnectFromDirection(direction))
                    {
                        if (CheckConnections(cell.links[i].cell, Level104Cell.GetReverseDirection(direction), iteration + 1))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public void Show()
        {
            AudioManager.Instance.PlaySound("Toggle");

            buttonCollider.enabled = false;
            gameObject.SetActive(true);
            transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
        }
    }
}
