/*
 * When an entity is used here, it hides this object, shows the bridge and fades it in over one
 * second, then plays the door sound and completes the level.
 */
using Game.Behaviours;
using UnityEngine;
using DG.Tweening;
using Game.Managers;

namespace Game.Levels.Level066 {
    public class Level066Bridge : EntityBehaviour {
        public SpriteRenderer bridgeRenderer;

        public override void OnEntityUsed() {
            // The tween runs on bridgeRenderer, a different object, so hiding this object first
            // doesn't cut the fade short.
            gameObject.SetActive(false);
            bridgeRenderer.gameObject.SetActive(true);
            bridgeRenderer.DOFade(1, 1).OnComplete(() => {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel(null);
            });
        }
    }
}
