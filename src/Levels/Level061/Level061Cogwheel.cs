/*
 * Flies a clicked cog to a target point and counts it toward the minigame. The collider is
 * disabled so the cog is collected only once.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level061
{
    public class Level061Cogwheel : CacheBehaviour, IPointerClickHandler
    {
        public Transform moveTargetTransform;
        public Level061Minigame miniGame;

        public void OnPointerClick(PointerEventData eventData)
        {
            _collider2D.enabled = false;

            Sequence sequence = DOTween.Sequence();

            sequence.Append(_transform.DOMove(moveTargetTransform.position, 1f));

            // Join starts the punch and the fade together with the move.
            sequence.Join(_transform.DOPunchScale(Vector3.one * 2f, 1f, 1, 1f).SetEase(Ease.InElastic));

            // The fade starts 0.7 s into the sequence and lasts 0.3 s, so it ends together with
            // the 1 s move.
            sequence.Join(_spriteRenderer.DOFade(0f, 0.3f).SetDelay(0.7f));

            sequence.OnComplete(delegate
            {
                gameObject.SetActive(false);
                miniGame.CollectCog();
            });

            AudioManager.Instance.PlaySound("Pick");
            AudioManager.Instance.PlaySound("Fly");
        }            
    }
}
