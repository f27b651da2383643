/*
 * A tappable hidden object whose collider is on only while it is a listed target. A press disables
 * it, brings it forward and reports the find to the controller. It then grows and fades over 0.7
 * seconds before it hides itself and reports the pickup.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.HOG
{
    public class HOGObject : CacheBehaviour, IPointerDownHandler
    {
        public enum Difficulty
        {
            Easy, Medium, Hard
        }
        
        public string translationKey;
        public Difficulty difficulty;

        public Transform hintTransform;

        HOGController _controller;

        public void SetController(HOGController controller)
        {
            _controller = controller;
        }

        public void Activate()
        {
            GetComponent<Collider2D>().enabled = true;
            
            Debug.Log($"Activate {name}, {GetComponent<Collider2D>().enabled}");
        }

        public void Deactivate()
        {
            GetComponent<Collider2D>().enabled = false;
            
            Debug.Log($"Deactivate {name}, {GetComponent<Collider2D>().enabled}");
        }

        /// <summary>
        /// Uses hintTransform when set, otherwise the object's own position, with z always at -10.
        /// </summary>
        public Vector3 GetHintPosition()
        {
            if (hintTransform != null)
            {
                return new Vector3(hintTransform.position.x, hintTransform.position.y, -10f);
            }
            
            return new Vector3(_transform.position.x, _transform.position.y, -10f);
        }
        
        #region IPointerDownHandler
        
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            // Turning the collider off first stops a second press during the 0.7-second animation
            // from scoring the object again.
            Deactivate();

            AudioManager.Instance.PlayUniqueSound("HogPickup");
            
            // Как только объект найден - вынести его на передний план
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, -10);

            _controller.OnObjectFound(this);

            var seq = DOTween.Sequence();
            seq.Append(_transform.DOScale(Vector3.one * 2f, 0.7f));
            seq.Join(_spriteRenderer.DOFade(0, 0.7f));
            // The pickup waits for the animation, so the list refills only after the object has
            // vanished.
            seq.OnComplete(() =>
            {
                gameObject.SetActive(false);
                _controller.OnObjectPicked(this);
            });
        }

        #endregion
    }
}
