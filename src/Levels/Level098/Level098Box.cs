/*
 * When used, shows the opened-box sprite, fades it in over 0.2 seconds and then hides this closed
 * box.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level098
{
  public class Level098Box : EntityBehaviour
  {
    public SpriteRenderer openedBoxRenderer;

    public override void OnEntityUsed()
    {
      this.openedBoxRenderer.gameObject.SetActive(true);
      this.openedBoxRenderer.DOFade(1f, 0.2f).OnComplete(() => this.gameObject.SetActive(false));
    }
  }
}
