/*
 * Shows an arrow for each direction in which the given cell has an unlit neighbour, and counts the
 * arrows shown. Blocked is true when none were shown, which makes the controller check the puzzle.
 */
using UnityEngine;

namespace Game.Levels.Level100
{
  public class Level100Navigation : MonoBehaviour
  {
    public Level100Navigation.Arrow[] arrows;
    private int _arrowsActivated;

    public void UpdateArrows(Level100Cell cell)
    {
      for (int index = 0; index < this.arrows.Length; ++index)
        this.arrows[index].arrow.SetActive(false);
      this._arrowsActivated = 0;
      for (int linkIndex = 0; linkIndex < cell.links.Length; ++linkIndex)
      {
        if (!cell.links[linkIndex].cell.Activated())
        {
          for (int arrowIndex = 0; arrowIndex < this.arrows.Length; ++arrowIndex)
          {
            // Every arrow with the matching direction is shown, and each one is counted.
            if (this.arrows[arrowIndex].direction == cell.links[linkIndex].direction)
            {
              this.arrows[arrowIndex].arrow.SetActive(true);
              ++this._arrowsActivated;
            }
          }
        }
      }
    }

    public bool Blocked()
    {
      return this._arrowsActivated == 0;
    }

    [System.Serializable]
    public class Arrow
    {
      public Level100Cell.Direction direction;
      public GameObject arrow;
    }
  }
}
