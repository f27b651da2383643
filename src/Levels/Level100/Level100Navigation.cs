using UnityEngine;

namespace Game.Levels.Level100
{
  public class Level100Navigation : MonoBehaviour
  {
    public Level100Navigation.Arrow[] arrows;
    private int _arrowsActivated;

    /// <summary>
    /// Shows one arrow for each link whose neighbour is unfilled and counts them. Zero shown means
    /// the stroke is stuck.
    /// </summary>
    public void UpdateArrows(Level100Cell cell)
    {
      for (int index1 = 0; index1 < this.arrows.Length; ++index1)
        this.arrows[index1].arrow.SetActive(false);
      this._arrowsActivated = 0;
      for (int index2 = 0; index2 < cell.links.Length; ++index2)
      {
        // Assumes every link has a cell; a link with no cell would throw here.
        if (!cell.links[index2].cell.Activated())
        {
          for (int index3 = 0; index3 < this.arrows.Length; ++index3)
          {
            if (this.arrows[index3].direction == cell.links[index2].direction)
            {
              this.arrows[index3].arrow.SetActive(true);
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
