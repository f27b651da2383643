/*
 * Swings a blade back and forth without end, and moves a bridge into place to finish the level
 * when clicked.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level088
{
    public class Level088Blade : CacheBehaviour
    {
        private Sequence _sequence;

        void Start()
        {
            _sequence = DOTween.Sequence();
            // Each 1.8 second swing between -10 and 10 degrees plays a creak as it finishes.
            // SetLoops(-1) repeats the two-step sequence indefinitely.
            _sequence.Append(_transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 1.8f).SetEase(Ease.InOutQuad).OnStepComplete(PlaySound));
            _sequence.Append(_transform.DOLocalRotate(new Vector3(0f, 0f, 10f), 1.8f).SetEase(Ease.InOutQuad).OnStepComplete(PlaySound));
            _sequence.SetLoops(-1);
        }

        void PlaySound()
        {
            AudioManager.Instance.PlaySound(Level088SoundId.Creak.ToString());
        }
    }

    public class Level088Bridge : CacheBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            AudioManager.Instance.PlaySound(Level088SoundId.Bridge.ToString());
            // The level completes only when the one-second move to the fixed position ends.
            _transform.DOLocalMove(new Vector3(1.13f, -0.39f, -0.1f), 1f).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound(Level088SoundId.OpenDoors.ToString());
                GameManager.Instance.CompleteLevel();
            });
        }
    }
}
