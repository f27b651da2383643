/*
 * A cap that opens when clicked. It plays the unlock sound and punches sideways by 0.1 for 0.3
 * seconds with no vibrato; when that ends it hides itself and shows the opened cap.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level041 {
    public class Level041Cap : CacheBehaviour, IPointerClickHandler {
        public GameObject openedCap;
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            AudioManager.Instance.PlaySound("Unlock");
            _transform.DOPunchPosition(Vector3.right * 0.1f, .3f, 0, 0.1f).OnComplete(() => {
                gameObject.SetActive(false);
                openedCap.SetActive(true);
            });
        }
    }
}
