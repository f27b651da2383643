/*
 * Moves a clicked item into its target pose only once the item it requires has finished moving, so
 * items chained by requirement must be placed in order; an out-of-order click plays an error
 * sound.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level012
{
    public class Level012Item : CacheBehaviour, IPointerClickHandler
    {
        public Level012Item requirement;
        public Vector3 targetPosition;
        public Sprite targetSprite;
        public string onPickSound;
        public string onPlaceSound;

        private bool _placed;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (requirement == null || requirement.Placed())
            {
                enabled = false;

                // The pick sound gets 0.2 and a random value between 0.8 and 1 as its extra
                // arguments.
                AudioManager.Instance.PlaySound(onPickSound, .2f, Random.RandomRange(.8f, 1f));
                _transform.DOLocalMove(targetPosition, 1f).OnComplete(delegate
                {
                    // Set only when the 1 s move finishes, so dependent items see this one as
                    // placed a second after the click, not at once.
                    _placed = true;
                    AudioManager.Instance.PlaySound(onPlaceSound);
                });

                _transform.DOLocalRotate(Vector3.zero, 1f);

                if (targetSprite != null)
                {
                    _spriteRenderer.sprite = targetSprite;
                }
            }
            else
            {
                AudioManager.Instance.PlaySound("Error");
            }
        }

        public bool Placed()
        {
            return _placed;
        }
    }
}
