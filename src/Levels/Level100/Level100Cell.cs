/*
 * A cell in a one-path puzzle where each cell links to neighbours in up to six directions. Clicks
 * are passed to the controller only while it is enabled. Activate fades the sprite in, marks the
 * cell activated only when the fade ends, and then runs the optional callback. Deactivate clears
 * the mark at once and fades out.
 */
using System;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level100
{
  public class Level100Cell : CacheBehaviour, IPointerClickHandler
  {
    public Level100Cell.Link[] links;
    public Level100Controller controller;
    public int id;
    private bool _activated;

    public Level100Cell GetLinkedCell(Level100Cell.Direction direction)
    {
      // The first link with the matching direction wins; null means there is no neighbour that
      // way.
      for (int index = 0; index < this.links.Length; ++index)
      {
        if (this.links[index].direction == direction)
          return this.links[index].cell;
      }
      return null;
    }

    public bool Activated()
    {
      return this._activated;
    }

    public void Activate(System.Action callback = null)
    {
      this._spriteRenderer.DOFade(1f, 0.05f).OnComplete(() =>
      {
        this._activated = true;
        if (callback == null)
          return;
        callback();
      });
    }

    public void Deactivate()
    {
      this._activated = false;
      this._spriteRenderer.DOFade(0.0f, 0.1f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      if (!this.controller.enabled)
        return;
      this.controller.ActivateCell(this);
    }

    [System.Serializable]
    public class Link
    {
      public Level100Cell.Direction direction;
      public Level100Cell cell;
    }

    public enum Direction
    {
      LeftTop,
      Left,
      LeftBottom,
      RightBottom,
      Right,
      RightTop,
    }
  }
}
