/*
 * Plays the unlock animation for the chest key: the key grows while it fades out over half a
 * second.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level058
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class Level058ChestLockKey : EntityBehaviour
    {
        public Collider2D chainCollider;
        public Level058Chain chainBehaviour;

        public override void OnEntityUsed()
        {
            DOTween.Kill(_transform);
            _spriteRenderer.DOFade(0f, 0.5f).OnComplete(delegate
            {
                gameObject.SetActive(false);
                chainCollider.enabled = true;
                chainBehaviour.enabled = true;
            });
            _transform.DOScale(Vector3.one * 2f, 0.5f);
            AudioManager.Instance.PlaySound("Unlock");
        }
    }
}
