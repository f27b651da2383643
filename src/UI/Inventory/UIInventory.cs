/*
 * Inventory bar that registers itself with UIManager on Awake and answers lookups over its cell
 * list. Each query scans the cells in list order and returns the first match or null, so list
 * order decides which free or selected cell is returned. DeselectAll and Cleanup act on every
 * cell.
 */
using System.Collections.Generic;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Inventory
{
    public class UIInventory : MonoBehaviour
    {
        public List<UICell> cells;

        public Text levelName;

        private void Awake()
        {
            UIManager.Instance.SetInventoryController(this);
        }

        public UICell GetFreeCell()
        {
            foreach (var cell in cells)
            {
                if (cell.Empty())
                {
                    return cell;
                }
            }

            return null;
        }

        public UICell SelectedCell()
        {
            foreach (var cell in cells)
            {
                if (cell.Selected())
                {
                    return cell;
                }
            }

            return null;
        }

        public UICell CellWithEntity(Entity entity)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                // Equals is called on the argument, so a null entity throws here. Each cell's
                // entity, which may be empty, is passed in for comparison.
                if (entity.Equals(cells[i].GetEntity()))
                {
                    return cells[i];
                }
            }

            return null;
        }

        public void DeselectAll()
        {
            foreach (var cell in cells)
            {
                cell.Deselect();
            }
        }

        public void Cleanup()
        {
            foreach (var cell in cells)
            {
                cell.Clean();
            }
        }

        public void SetLevelName(string name)
        {
            levelName.text = name;
        }
    }
}
