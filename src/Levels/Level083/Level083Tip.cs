/*
 * Slides a tip panel in and out and swaps the depth order of its two papers. Show activates the
 * object before sliding it to x 0, and Hide slides it to x 10 and deactivates it only when the
 * slide ends.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level083 {

    public class Level083Tip : CacheBehaviour {
        public Transform paperLeft;
        public Transform paperRight;

        private bool _leftOnTop;

        public void Show() {
            AudioManager.Instance.PlaySound("Paper");
            gameObject.SetActive(true);
            _transform.DOLocalMoveX(0f, 0.6f).SetEase(Ease.OutBack);
        }

        public void Hide() {
            AudioManager.Instance.PlaySound("Paper");
            _transform.DOLocalMoveX(10f, 0.6f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(false);
            });
        }

        public void Switch() {
            AudioManager.Instance.PlaySound("Switch");
            // The flag starts false, so the first call sets it true and the two papers then trade
            // z offsets of -0.1 and -0.5 on each later call.
            _leftOnTop = !_leftOnTop;
            if (_leftOnTop) {
                paperLeft.localPosition = Vector3.back * 0.1f;
                paperRight.localPosition = Vector3.back * 0.5f;
            } else {
                paperRight.localPosition = Vector3.back * 0.1f;
                paperLeft.localPosition = Vector3.back * 0.5f;
            }
        }
    }

}
