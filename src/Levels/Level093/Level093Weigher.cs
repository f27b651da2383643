/*
 * Balances placed figures against a fixed right-side weight of 12. Clicking a figure handler adds
 * a figure to the next slot, and clicking the weigher returns the most recently placed one to the
 * pool. Each change recomputes the left weight and retilts the beam. When the weights match
 * exactly, completed is set, and after the tilt tween the whole group fades out and the level
 * completes.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level093
{
    public class Level093Weigher : MonoBehaviour, IPointerClickHandler
    {
        public bool completed;
        public Level093FiguresController figuresController;
        public Transform[] figuresPositions;
        public Transform stickTransform;
        public Transform weightLeftTransform;
        public Transform weightRightTransform;

        private List<Level093Figure> _figures;
        private float _weightLeft = 0;
        private float _weightRight = 12;
        private float _angle;
        private float _angleTranslateTimer;

        void Start()
        {
            _figures = new List<Level093Figure>();
            UpdateAngle();
        }

        public void PlaceFigure(Level093Figure figure)
        {
            AudioManager.Instance.PlaySound("Click", 0.5f);
            _figures.Add(figure);
            // The slot index follows the placement count, so figuresPositions needs one entry for
            // each figure that can be out.
            figure.transform.SetParent(figuresPositions[_figures.Count - 1]);
            figure.transform.localPosition = Vector3.zero;
            UpdateWeight();
        }

        public void UpdateWeight()
        {
            _weightLeft = 0;

            for (int i = 0; i < _figures.Count; i++)
            {
                // Clamping is applied after each addition, so order matters: weights 15, 10 and
                // -10 give 15, 20, then 10, not 15.
                _weightLeft = Mathf.Clamp(_weightLeft + _figures[i].weight, -20, 20);
            }
            
            UpdateAngle();
        }

        private void UpdateAngle()
        {
            var imbalance = _weightLeft - _weightRight;

            // Example: a left weight of 8 against 12 gives an imbalance of -4 and a stick angle of
            // -6°, and the pans turn +6° to stay upright. At start the left weight is 0, so the
            // beam tilts -18°.
            _angle = imbalance * 1.5f;
            _angleTranslateTimer = 0;

            // This is exact float equality, so the figure weights must sum to exactly 12.
            if (imbalance == 0) {
                completed = true;
            }

            // Killing running tweens first keeps a new tilt from fighting the previous one.
            DOTween.Kill(stickTransform);
            DOTween.Kill(weightLeftTransform);
            DOTween.Kill(weightRightTransform);

            AudioManager.Instance.PlaySound("Creak");

            stickTransform.DOLocalRotate(new Vector3(0, 0, _angle), 2.0f).SetEase(Ease.OutBack);
            weightLeftTransform.DOLocalRotate(new Vector3(0, 0, -_angle), 2.2f).SetEase(Ease.OutBack);
            weightRightTransform.DOLocalRotate(new Vector3(0, 0, -_angle), 2.2f).SetEase(Ease.OutBack).OnComplete(()=>{
                if (completed) {
                    AudioManager.Instance.PlaySound("Success");
                    FadeGroup(transform, () => {
                        gameObject.SetActive(false);
                        AudioManager.Instance.PlaySound("OpenDoors");
                        GameManager.Instance.CompleteLevel(null);
                    });
                }
            });
        }

        /// <summary>
        /// Recursively fades every SpriteRenderer under the group. Only the root's fade calls the
        /// callback, so the callback does not run if the root has no SpriteRenderer.
        /// </summary>
        private void FadeGroup(Transform group, System.Action callback)
        {
            if (group.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                group.gameObject.GetComponent<SpriteRenderer>().DOFade(0.0f, 0.5f).OnComplete(() => {
                    if (callback != null)
                    {
                        callback();
                    }
                });
            }

            if (group.childCount > 0) {
                for (int i = 0; i < group.childCount; i++) {
                    FadeGroup(group.GetChild(i), null);
                }
            }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (!completed && _figures.Count > 0) {
                var lastIndex = _figures.Count - 1;
                var figure = _figures[lastIndex];
                
                _figures.RemoveAt(lastIndex);
                
                figuresController.PushFigure(figure);
                
                UpdateWeight();
            }
        }
    }
}
