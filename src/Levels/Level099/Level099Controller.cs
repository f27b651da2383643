/*
 * Checks clicked cells against several sequences in order. A correct click advances within the
 * current sequence. Finishing a sequence turns all cells off, retires its tip and moves to the
 * next one, and finishing the last one completes the level. A wrong click plays an error, turns
 * all cells off and restarts only the current sequence.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level099
{
  public class Level099Controller : MonoBehaviour
  {
    public Transform[] tips;
    public Level099Controller.Sequence[] sequences;
    public Transform cellsGroupTransform;
    private Level099Cell[] _cells;
    private int _currentSequenceId;
    private int _currentCellId;

    private void Awake()
    {
      // Cells are gathered from the group's children in sibling order.
      this._cells = new Level099Cell[this.cellsGroupTransform.childCount];
      for (int index = 0; index < this._cells.Length; ++index)
        this._cells[index] = this.cellsGroupTransform.GetChild(index).GetComponent<Level099Cell>();
    }

    public void InputCell(Level099Cell cell)
    {
      // Example: in a three-cell sequence, the third correct click raises _currentCellId to 3,
      // equal to the length, so the sequence counts as solved.
      if (this.sequences[this._currentSequenceId].cells[this._currentCellId].Equals(cell))
      {
        ++this._currentCellId;
        if (this._currentCellId < this.sequences[this._currentSequenceId].cells.Length)
          return;
        for (int index = 0; index < this._cells.Length; ++index)
          this._cells[index].TurnOff();
        // The tip of the solved sequence loses its collider, its running slide is stopped, and
        // it moves to y=8, out of play.
        this.tips[this._currentSequenceId].gameObject.GetComponent<Collider2D>().enabled = false;
        this.tips[this._currentSequenceId].DOKill();
        this.tips[this._currentSequenceId].DOLocalMoveY(8f, 0.4f).SetEase(Ease.InBack);
        ++this._currentSequenceId;
        this._currentCellId = 0;
        AudioManager.Instance.PlaySound("Success");
        if (this._currentSequenceId < this.sequences.Length)
          return;
        AudioManager.Instance.PlaySound("OpenDoors");
        GameManager.Instance.CompleteLevel();
      }
      else
      {
        AudioManager.Instance.PlaySound("Error");
        this._currentCellId = 0;
        for (int index = 0; index < this._cells.Length; ++index)
          this._cells[index].TurnOff();
      }
    }

    [System.Serializable]
    public struct Sequence
    {
      public Level099Cell[] cells;
    }
  }
}
