/*
 * Completes the level once every cell's state matches its requirement, then disables all cell
 * clicks.
 */
using UnityEngine;
using Game.Managers;

namespace Game.Levels.Level017
{
    public class Level017Controller : MonoBehaviour
    {
        public Level017Cell[] cells;

        public void CheckPuzzle()
        {
            // Returns once the puzzle is solved, because success clears enabled, so completion
            // runs only once.
            if (!enabled)
            {
                return;
            }

            for (int i = 0; i < cells.Length; i++)
            {
                if (!cells[i].Valid())
                {
                    return;
                }
            }

            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].Disable();
            }
            enabled = false;
            
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
