/*
 * A hint card that toggles between hiddenPosition and visiblePosition on local Y. It starts in the
 * hidden state, so the first click shows it. Killing its tween first lets a click reverse a slide
 * partway through.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine.EventSystems;

namespace Game.Levels.Level099
{
  public class Level099Tip : CacheBehaviour, IPointerClickHandler
  {
    public float visiblePosition;
    public float hiddenPosition;
    private bool _visible;

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
      DOTween.Kill(this._transform, false);
      this._visible = !this._visible;
      AudioManager.Instance.PlaySound("Toggle", 0.7f, 1f);
      if (this._visible)
        this._transform.DOLocalMoveY(this.visiblePosition, 0.8f).SetEase(Ease.OutBack);
      else
        this._transform.DOLocalMoveY(this.hiddenPosition, 0.8f).SetEase(Ease.InBack);
    }
  }
}
