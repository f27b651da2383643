/*
 * When used, shows the revolver, fires its animation and runs a timed routine. The shot sound
 * plays at 0.8 seconds, and at 1.0 second the blade is reparented and drops 7 units. When it lands
 * the level shakes and the rock slides to x -1, after which the bridge collider is enabled.
 */
using System.Collections;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level088
{
    public class Level088Target : EntityBehaviour
    {
        public Transform revolverTransform;
        public Transform bladeTransform;
        public Animator revolverAnimator;
        public Transform levelTransform;
        public Transform rockTransform;
        public Collider2D bridgeCollider;

        public override void OnEntityUsed()
        {
            revolverTransform.gameObject.SetActive(true);
            revolverAnimator.SetTrigger("Fire");
            StartCoroutine(HitRoutine());
        }

        IEnumerator HitRoutine()
        {
            yield return new WaitForSeconds(0.8f);
            AudioManager.Instance.PlaySound(Level088SoundId.Shot.ToString());
            yield return new WaitForSeconds(0.2f);
            // SetParent keeps the world position by default, so the drop starts where the blade is
            // and is measured in the grandparent's local space.
            bladeTransform.SetParent(bladeTransform.parent.parent);
            bladeTransform.DOLocalMoveY(bladeTransform.localPosition.y - 7f, 0.7f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound(Level088SoundId.Break.ToString());
                levelTransform.DOShakePosition(1f, 0.5f);
                rockTransform.DOLocalMoveX(-1f, 1f).OnComplete(() =>
                {
                    // The bridge becomes clickable only after the rock has moved.
                    bridgeCollider.enabled = true;
                });
            });
        }
    }
}
