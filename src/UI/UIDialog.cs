/*
 * Shows and hides a dialog panel with a slide or a fade, depending on its animation type. Awake
 * caches the transform and sets up the start state: it fetches the canvas group for fading, or
 * raises the panel to y 1500 for sliding. Show activates the object and animates it in. Hide
 * animates it out, deactivates it only after the tween ends, and then runs the callback. On its
 * first Update the dialog registers itself once through the events manager.
 */
using System;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.UI {
    public partial class UIDialog : MonoBehaviour {
        public enum Type {
            Pause,
            Help,
            Rate,
            LastLevel,
            Levels,
            Language,
            Quit,
            HogLocations,
            HogCompleted,
            HogMessage,
            HogFailed,
            Rewarded,
            PrivacyPolicy,
        }

        public enum AnimationType {
            Move,
            Fade
        }

        public Type type;
        public AnimationType animationType;

        private Transform _transform;

        private CanvasGroup  _canvasGroup;

        private int _initializeFrame;

        private bool _initialized = false;

        public virtual void Awake() {
            _transform = transform;

            switch (animationType) {
                case AnimationType.Fade: {
                    _canvasGroup = GetComponent<CanvasGroup>();
                    // A missing canvas group only logs an error, but Show and Hide use
                    // _canvasGroup in Fade mode, so it must be present.
                    if (_canvasGroup == null) {
                        UnityEngine.Debug.LogError("Please add CanvasGroup on your dialog window");
                    }
                } break;
                case AnimationType.Move: {
                  // Slide mode starts at local y 1500, the same height Hide returns to, with x set
                  // to 0 and z kept. Show then slides it down to y 100.
                  _transform.localPosition = new Vector3(0, 1500, _transform.localPosition.z);  
                } break;
            }
        }

        public virtual void Start() {}

        public virtual void OnEnable() {}

        public virtual void Show(Action callback = null, float time = 0.3f, IDialogData data = null) {
            // A running slide or fade, such as a hide still under way, is stopped here, so it
            // cannot fight this one or deactivate the dialog when it ends.
            _transform.DOKill();

            gameObject.SetActive(true);

            switch (animationType) {
                case AnimationType.Fade: {
                    _canvasGroup.DOKill();
                    _canvasGroup.DOFade(1, time).OnComplete(() => {
                        if (callback != null) {
                            callback();
                        }
                    });
                } break;
                case AnimationType.Move: {
                    // The callback runs only when the tween completes. A later Show or Hide calls
                    // DOKill on the transform first, which stops the slide without completing it,
                    // so an interrupted slide never calls its callback.
                    _transform.DOLocalMoveY(100, time).SetEase(Ease.OutBack, 1.4f).OnComplete(() => {
                        if (callback != null) {
                            callback();
                        }
                    });   
                } break;
            }
        }

        public void Hide(Action callback = null, float time = 0.3f) {
            _transform.DOKill();

            switch (animationType) {
                case AnimationType.Fade: {
                    // A time of zero or less skips the tween: the final state is set at once, the
                    // object is deactivated, and the callback runs before Hide returns.
                    if (time <= 0) {
                        gameObject.SetActive(false);
                        _canvasGroup.alpha = 0;

                        if (callback != null) {
                            callback();
                        }
                    } else {
                        _canvasGroup.DOFade(0, time).OnComplete(() => {
                            gameObject.SetActive(false);

                            if (callback != null) {
                                callback();
                            }
                        });    
                    }
                } break;
                case AnimationType.Move: {
                    if (time <= 0) {
                        // Only y goes back to 1500, with x and z kept, so the next Show slides
                        // down from the same height as after Awake.
                        _transform.localPosition = new Vector3(_transform.localPosition.x, 1500, _transform.localPosition.z);
                        gameObject.SetActive(false);

                        if (callback != null) {
                            callback();
                        }
                    } else {
                        // InBack with overshoot 1.4 makes the panel dip slightly before it rises
                        // to 1500. Deactivation waits for the tween, so the exit stays visible.
                        _transform.DOLocalMoveY(1500, time).SetEase(Ease.InBack, 1.4f).OnComplete(() => {
                            gameObject.SetActive(false);

                            if (callback != null) {
                                callback();
                            }
                        });     
                    }
                } break;
            }
        }

        /// <summary>
        /// Update runs only while the object is active, so a dialog that starts inactive registers
        /// on its first active frame. The flag keeps the event to one send per component.
        /// </summary>
        public virtual void Update() {
            if (!_initialized) {
                EventsManager.Instance.TriggerEvent(new RegisterDialogEvent { dialog = this });
                _initialized = true;
            }
        }
    }
}
