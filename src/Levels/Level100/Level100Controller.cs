/*
 * Runs a path puzzle: the player picks a start cell, then chooses directions, and each choice
 * slides through unlit cells that way until the next cell is missing or already lit. After each
 * stop, the navigation arrows move to the current cell. When no arrow remains, the puzzle is
 * checked: all cells lit wins, and anything else resets with a shake. The enabled flag serves as
 * an input lock while fades and the shake run.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level100
{
  public class Level100Controller : CacheBehaviour
  {
    public Level100Navigation navigation;
    public Transform navigationTransform;
    public Transform cellsHandlerTransform;
    public Level100Cell[] cells;
    public Collider2D _collider2d;
    private Level100Cell _activeCell;

    public override void Start()
    {
      base.Start();
      // The inspector array is replaced by the children of cellsHandlerTransform, in sibling
      // order.
      this.cells = new Level100Cell[this.cellsHandlerTransform.childCount];
      for (int index = 0; index < this.cellsHandlerTransform.childCount; ++index)
        this.cells[index] = this.cellsHandlerTransform.GetChild(index).GetComponent<Level100Cell>();
    }

    public void Show()
    {
      AudioManager.Instance.PlaySound("Toggle");
      this._collider2d.enabled = false;
      this.gameObject.SetActive(true);
      this._transform.DOLocalMoveX(0.0f, 1f).SetEase(Ease.OutBack);
    }

    private void Check()
    {
      for (int index = 0; index < this.cells.Length; ++index)
      {
        if (!this.cells[index].Activated())
        {
          // On failure the path is cleared, so the next click picks a new start cell.
          this._activeCell = null;
          this.navigationTransform.gameObject.SetActive(false);
          for (int cellIndex = 0; cellIndex < this.cells.Length; ++cellIndex)
            this.cells[cellIndex].Deactivate();
          this.enabled = false;
          // Input stays locked until the shake ends.
          this._transform.DOShakePosition(0.5f, 0.3f, 15, 90f).OnComplete(() => this.enabled = true);
          AudioManager.Instance.PlaySound("Error");
          return;
        }
      }
      this.enabled = false;
      AudioManager.Instance.PlaySound("Success");
      this._transform.DOLocalMoveX(10f, 1f).OnStart(() => AudioManager.Instance.PlaySound("Toggle")).SetDelay(1f).SetEase(Ease.InBack).OnComplete(() =>
      {
        this.gameObject.SetActive(false);
        AudioManager.Instance.PlaySound("OpenDoors");
        GameManager.Instance.CompleteLevel();
      });
    }

    private void UpdateNavigation()
    {
      this.navigationTransform.gameObject.SetActive(true);
      // The navigation object is parented to the current cell so its arrows sit around it.
      this.navigationTransform.SetParent(this._activeCell.transform);
      this.navigationTransform.localPosition = Vector3.zero;
      this.navigation.UpdateArrows(this._activeCell);
      if (!this.navigation.Blocked())
        return;
      // The check runs only once no arrow is shown, that is, when the path cannot go any further.
      this.Check();
    }

    public void ActivateCell(Level100Cell targetCell)
    {
      // A start cell can be picked only once per attempt; after that, moves go through the
      // direction methods.
      if (this._activeCell != null)
        return;
      AudioManager.Instance.PlaySound("Tap");
      this.enabled = false;
      this._activeCell = targetCell;
      this._activeCell.Activate(() => this.enabled = true);
      this.UpdateNavigation();
    }

    public void ActivateDirection(Level100Cell.Direction direction)
    {
      AudioManager.Instance.PlaySound("Tap", 0.2f, 1f);
      this.navigationTransform.gameObject.SetActive(false);
      this.enabled = false;
      if (this._activeCell != null)
      {
        Level100Cell linkedCell = this._activeCell.GetLinkedCell(direction);
        // Each step lights the next cell and then calls again with the same direction, so a move
        // continues until the neighbour is missing or lit. For example, three unlit cells and then
        // an edge give three steps before the arrows reappear.
        if (linkedCell != null && !linkedCell.Activated())
          linkedCell.Activate(() =>
          {
            this._activeCell = linkedCell;
            this.ActivateDirection(direction);
          });
        else
        {
          this.enabled = true;
          this.UpdateNavigation();
        }
      }
      else
        this.enabled = true;
    }

    /// <summary>
    /// Parameterless wrappers around ActivateDirection, one for each direction.
    /// </summary>
    public void ActivateDirectionLeftTop()
    {
      this.ActivateDirection(Level100Cell.Direction.LeftTop);
    }

    public void ActivateDirectionLeft()
    {
      this.ActivateDirection(Level100Cell.Direction.Left);
    }

    public void ActivateDirectionLeftBottom()
    {
      this.ActivateDirection(Level100Cell.Direction.LeftBottom);
    }

    public void ActivateDirectionRightBottom()
    {
      this.ActivateDirection(Level100Cell.Direction.RightBottom);
    }

    public void ActivateDirectionRight()
    {
      this.ActivateDirection(Level100Cell.Direction.Right);
    }

    public void ActivateDirectionRightTop()
    {
      this.ActivateDirection(Level100Cell.Direction.RightTop);
    }

    private void OnDrawGizmosSelected()
    {
    }
  }
}
