/*
 * Each click steps the arrow back and forth through its rotations list and turns it to rotationID
 * times 45 degrees. When the turn ends, the controller recounts its digits, reading the current
 * entry through GetAffectedCells.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine.EventSystems;

namespace Game.Levels.Level097
{
  public class Level097Arrow : CacheBehaviour, IPointerClickHandler
  {
    public Level097Controller controller;
    public Level097Arrow.RotationData[] rotations;
    private int _currentRotationId;
    private int _deltaRotation = 1;

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
      AudioManager.Instance.PlaySound("Tap");
      _currentRotationId = (int) UnityEngine.Mathf.Repeat(this._currentRotationId + this._deltaRotation, this.rotations.Length);
      // Flipping the step at either end makes the index bounce: with three entries the clicks give
      // 1, 2, 1, 0, 1 and so on.
      if (this._currentRotationId >= this.rotations.Length - 1 || this._currentRotationId == 0)
        this._deltaRotation *= -1;
      this.UpdateRotation(false);
    }

    public void UpdateRotation(bool fast)
    {
      UnityEngine.Vector3 endValue = new UnityEngine.Vector3(0.0f, 0.0f, this.rotations[this._currentRotationId].rotationID * 45f);
      if (fast)
      {
        this._transform.localEulerAngles = endValue;
      }
      else
      {
        // Any unfinished turn jumps to its end first, so the new turn starts from a settled angle.
        DOTween.Complete(this._transform);
        this._transform.DOLocalRotate(endValue, 0.3f).SetEase(Ease.InBack).OnComplete(() => this.controller.UpdateDigits());
      }
    }

    public int[] GetAffectedCells()
    {
      return this.rotations[this._currentRotationId].affectedCells;
    }

    [System.Serializable]
    public class RotationData
    {
      public int rotationID;
      public int[] affectedCells;
    }
  }
}
