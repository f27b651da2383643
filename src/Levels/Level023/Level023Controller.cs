using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level023
{
    /// <summary>
    /// The first tap selects a cell, a tap on the same cell deselects it, and a tap on another cell
    /// swaps the two elements. The cell checks the grid once its swap has finished.
    /// </summary>
    public class Level023Controller : MonoBehaviour
    {
        public Level023Cell[] cells;

        private Level023Cell _selectedCell;

        public void SelectCell(Level023Cell cell)
        {
            AudioManager.Instance.PlaySound("Click");
            if (_selectedCell == null)
            {
                _selectedCell = cell;
                _selectedCell.Select();
            }
            else
            {
                _selectedCell.Deselect();
                if (!_selectedCell.Equals(cell))
                {
                    _selectedCell.SwitchWith(cell);
                    AudioManager.Instance.PlaySound("Switch");
                }
                _selectedCell = null;
            }
        }

        /// <summary>
        /// Completes the level when every cell holds its required element.
        /// </summary>
        public void Check()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                if (!cells[i].Valid())
                {
                    return;
                }
            }

            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].TurnOff();
            }

            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
