/*
 * Runs a 5 × 5 icon-swap puzzle. Awake collects cell components from every child except the last
 * two, and Show slides the panel in. SelectCell swaps the types of two tapped cells, and Check
 * then recomputes which cells are active. A cell is active when no other cell in its two index
 * groups (same i % 5, same i / 5) shares its type. Once all cells are active, the panel slides out
 * and the level completes.
 */
using System;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level092
{
    public class Level092Controller : MonoBehaviour
    {
        [Serializable]
        public struct IconData
        {
            public IconType type;
            public Sprite sprite;
        }

        public enum IconType
        {
            Anchor,
            Cannon,
            Fish,
            Skull,
            Wheel
        }

        public IconData[] normalIcons;
        public IconData[] selectedIcons;
        public Sprite activatedCell;
        public Sprite deactivatedCell;

        private Level092Cell _selectedCell;
        private Level092Cell[] _cells;
        public Collider2D buttonCollider;

        public void Show()
        {
            Managers.AudioManager.Instance.PlaySound("Toggle");

            buttonCollider.enabled = false;

            gameObject.SetActive(true);

            transform.DOLocalMoveX(0.0f, 1.0f).SetEase(Ease.OutBack);
        }

        void Awake()
        {
            // The last two children are excluded, and the rest must be cells in index order. Check
            // reads indices up to 24, so at least 25 cells are needed.
            _cells = new Level092Cell[transform.childCount - 2];

            for (var i = 0; i < transform.childCount - 2; i++)
            {
                _cells[i] = transform.GetChild(i).GetComponent<Level092Cell>();
            }
        }

        void Start()
        {
            Check();
        }

        /// <summary>
        /// Returns the sprite of the first entry matching the type in the selected or normal table,
        /// or null when no entry matches.
        /// </summary>
        public Sprite GetSpriteByType(IconType type, bool selected)
        {
            IconData[] icons = null;

            if (selected)
            {
                icons = selectedIcons;
            }
            else
            {
                icons = normalIcons;
            }

            for (var i = 0; i < icons.Length; i++)
            {
                if (icons[i].type == type)
                {
                    return icons[i].sprite;
                }
            }

            return null;
        }

        /// <summary>
        /// The first tap selects a cell. A second tap on a different cell swaps their types, and
        /// either way the selection is cleared and Check runs. Tapping the selected cell again only
        /// deselects it.
        /// </summary>
        public void SelectCell(Level092Cell cell)
        {
            if (_selectedCell == null)
            {
                _selectedCell = cell;
                _selectedCell.Select();
            }
            else
            {
                if (!_selectedCell.Equals(cell))
                {
                    SwitchCells(_selectedCell, cell);
                }

                _selectedCell.Deselect();
                _selectedCell = null;
                Check();
            }
        }

        public void SwitchCells(Level092Cell fromCell, Level092Cell toCell)
        {
            var type = fromCell.type;

            fromCell.SetType(toCell.type);
            toCell.SetType(type);
        }

        public void Check()
        {
            for (var i = 0; i < _cells.Length; i++)
            {
                _cells[i].Deactivate();
            }

            for (var i = 0; i < _cells.Length; i++)
            {
                var cell = _cells[i];
                // column is i / 5 and row is i % 5. Example: i = 7 gives column 1 and row 2, so
                // the first scan compares against cells 2, 7, 12, 17 and 22, and the second
                // against cells 5 to 9.
                var column = i / 5;
                var row = i - (column * 5);

                for (var rowIndex = 0; rowIndex < 5; rowIndex++)
                {
                    int index = rowIndex * 5 + row;

                    // The cell itself is skipped. A matching type deactivates the cell and stops
                    // the scan; otherwise it stays active. The second scan runs only if this one
                    // found no match.
                    if (index != i && _cells[index].type == cell.type)
                    {
                        cell.Deactivate();
                        break;
                    }
                    else
                    {
                        cell.Activate();
                    }
                }

                if (cell.Activated())
                {
                    for (int columnIndex = 0; columnIndex < 5; columnIndex++)
                    {
                        int index = column * 5 + columnIndex;

                        if (index != i && _cells[index].type == cell.type)
                        {
                            cell.Deactivate();
                            break;
                        }
                        else
                        {
                            cell.Activate();
                        }
                    }
                }
            }

            for (var i = 0; i < _cells.Length; i++)
            {
                if (!_cells[i].Activated())
                {
                    return;
                }
            }

            // Reached only when every cell is active. Each cell component is disabled, and the
            // panel then slides out after a 0.5 s delay.
            for (var i = 0; i < _cells.Length; i++)
            {
                _cells[i].enabled = false;
            }

            Managers.AudioManager.Instance.PlaySound("Success");

            transform.DOLocalMoveX(10.0f, 1.0f).SetDelay(0.5f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(false);
                Managers.AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel(null);
            }).OnStart(() => {
                Managers.AudioManager.Instance.PlaySound("Toggle");
            });
        }
    }
}
