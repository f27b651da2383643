/*
 * A hint marker that starts hidden; when shown it fades in over 0.2 seconds, spins two full turns
 * at constant speed for 1.6 seconds, and hides itself when the spin ends.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.HOG
{
    public class HogHint : CacheBehaviour
    {
        public override void Start()
        {
            gameObject.SetActive(false);
        }

        public void Show(Vector3 position)
        {
            gameObject.SetActive(true);

            // A hint shown again starts over: the earlier spin and fades no longer hide it.
            _transform.DOKill();
            _spriteRenderer.DOKill();

            _transform.localEulerAngles = Vector3.zero;
            _transform.position = position;

            _spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
            _spriteRenderer.DOFade(1f, 0.2f);
            // The 1.4-second delay plus the 0.2-second fade ends the fade-out exactly with the
            // spin.
            _spriteRenderer.DOFade(0f, 0.2f).SetDelay(1.4f);

            _transform.DOLocalRotate(new Vector3(0f, 0f, 720f), 1.6f, RotateMode.FastBeyond360)
                .OnComplete(() => { gameObject.SetActive(false); })
                .SetEase(Ease.Linear);
        }
    }
}
