/*
 * A paper tip that starts hidden and slides in or out with its shadow. Show activates it, then
 * tweens it to local Y 0 at full scale and moves the shadow to -3.3; Hide tweens it toward Y 10 at
 * 1.5 scale and moves the shadow to -6. Each method first checks activeSelf, so calling one while
 * already in that state does nothing.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level035 {
    public class Level035Tip : CacheBehaviour, IPointerClickHandler {
        public Transform shadow;
        public override void Start() {
            base.Start();

            // Hidden from the first frame until Show runs.
            gameObject.SetActive(false);
        }

        public void OnPointerClick(PointerEventData eventData) {
            Hide();
        }

        public void Show() {
            if (!gameObject.activeSelf) {
                AudioManager.Instance.PlaySound("Paper");
                
                gameObject.SetActive(true);

                _transform.DOLocalMoveY(0, 1f).SetEase(Ease.OutQuint);
                _transform.DOScale(Vector3.one, 1f);
                
                shadow.DOLocalMoveY(-3.3f, 1f).SetEase(Ease.OutQuint);
                shadow.DOScale(Vector3.one, 1f);
            }
        }

        public void Hide() {
            if (gameObject.activeSelf) {
                AudioManager.Instance.PlaySound("Paper");
                
                // Deactivation waits for the one-second move so the slide-out can be seen; until
                // it ends activeSelf stays true, so Show does nothing during that time.
                _transform.DOLocalMoveY(10, 1f).OnComplete(() => { 
                    gameObject.SetActive(false); 
                });
                _transform.DOScale(Vector3.one * 1.5f, 1f);
                
                shadow.DOLocalMoveY(-6, 1f).SetEase(Ease.OutQuint);
                shadow.DOScale(new Vector3(1.5f, 1f, 1f), 1f);
            }
        }
    }
}
