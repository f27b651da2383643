/*
 * Contains the pieces of a level that completes once three baffles are removed. When a Nut is used
 * it spins its target, then calls RemoveNut on its baffle. A baffle fades out after its second nut
 * and calls the controller's RemoveBaffle, and the controller completes the level when its count
 * reaches zero. Box slides open and reveals a screw near the end of its tween, Globe swaps its
 * closed top for an opened one, and Picture rotates and lifts a key when clicked.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level087
{
    public class Level087Baffle : CacheBehaviour
    {
        public Level087Controller controller;

        /// <summary>
        /// Counts down once per removed nut. The fade runs only on the exact step to zero, so any
        /// further calls do nothing.
        /// </summary>
        private int _nuts = 2;

        public void RemoveNut()
        {
            _nuts--;
            if (_nuts == 0)
            {
                AudioManager.Instance.PlaySound(Level087SoundId.Wind.ToString());
                _transform.DOLocalMoveY(_transform.localPosition.y - 1f, 1f);
                _spriteRenderer.DOFade(0f, 1f).OnComplete(() => {
                    _spriteRenderer.gameObject.SetActive(false);
                    // The controller hears about the removal only after the fade completes, so
                    // level completion waits for the last baffle's animation.
                    controller.RemoveBaffle();
                });
            }
        }
    }

    public class Level087Box : EntityBehaviour
    {
        public GameObject screw;

        private Tween _tween;

        public override void OnEntityUsed()
        {
            AudioManager.Instance.PlaySound(Level087SoundId.Open.ToString());
            // The tween is stored so that its own OnUpdate callback can read its elapsed time.
            _tween = _transform.DOLocalMoveX(0.647f, 1f).SetEase(Ease.InExpo).OnUpdate(() =>
            {
                // Elapsed(true) includes loops. On this one-second tween the screw appears once
                // 0.8 seconds have passed, and the activeSelf test stops it being activated again.
                if (!screw.activeSelf && _tween.Elapsed(true) >= 0.8f)
                {
                    screw.SetActive(true);
                }
            });
        }
    }

    public class Level087Controller : MonoBehaviour
    {
        /// <summary>
        /// Must match the number of baffles that report to this controller, or the count never
        /// lands on zero.
        /// </summary>
        private int _baffles = 3;

        public void RemoveBaffle()
        {
            _baffles--;
            if (_baffles == 0)
            {
                AudioManager.Instance.PlaySound(Level087SoundId.OpenDoors.ToString());
                GameManager.Instance.CompleteLevel();
            }
        }
    }

    public class Level087Globe : DragBehaviour
    {
        public SpriteRenderer topClosed;
        public SpriteRenderer topOpened;

        public void Open()
        {
            AudioManager.Instance.PlaySound(Level087SoundId.Creak.ToString());
            topClosed.DOFade(0f, 0.3f).OnComplete(() => { topClosed.gameObject.SetActive(false); });
            topOpened.gameObject.SetActive(true);
            topOpened.DOFade(1f, 0.3f);
        }
    }

    public class Level087Nut : EntityBehaviour
    {
        public Level087Baffle baffle;
        public Transform transformTarget;

        public override void OnEntityUsed()
        {
            AudioManager.Instance.PlaySound(Level087SoundId.Creak.ToString());
            // The nut hides itself and reports to its baffle only when the spin finishes.
            transformTarget.DORotate(new Vector3(0f, 0f, 270f), 1f).SetEase(Ease.InBack).OnComplete(() =>
            {
                gameObject.SetActive(false);
                baffle.RemoveNut();
            });
        }
    }

    public class Level087Picture : CacheBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        public Transform keyTransform;

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            AudioManager.Instance.PlaySound(Level087SoundId.Creak.ToString());
            _transform.DOLocalRotate(new Vector3(0f, 0f, 30f), 1f);
            keyTransform.DOLocalMoveY(1f, 1f);
        }
    }
}
