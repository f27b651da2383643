/*
 * A lamp cell: clicking fades its first child's sprite in, and once it is fully lit the click is
 * reported to the controller, which may turn it off again.
 */
using System;
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level099
{
  public class Level099Cell : MonoBehaviour, IPointerClickHandler
  {
    public Level099Controller controller;
    private SpriteRenderer _view;

    private void Awake()
    {
      this._view = this.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
    }

    public void TurnOff()
    {
      // Killing without completing stops a fade-in partway, so that fade's callback never fires.
      DOTween.Kill(this._view, false);
      this._view.DOFade(0.0f, 0.3f);
    }

    public void TurnOn(System.Action callback)
    {
      DOTween.Complete(this._view);
      this._view.DOFade(1f, 0.3f).OnComplete(() => callback());
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
      AudioManager.Instance.PlaySound("Click");
      this.TurnOn(() => this.controller.InputCell(this));
    }
  }
}
