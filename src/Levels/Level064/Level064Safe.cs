/*
 * Lets the player step through frames by dragging sideways. The safe opens when four lights are on
 * and frame 0 is showing. Other puzzle pieces call ActivateLight. A drag counts only between
 * pointer down and the first step it triggers, and pointer up snaps the dial back.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level064 {
    public class Level064Safe : DragBehaviour {
        public GameObject[] frames;
        public GameObject openedFrame;
        public GameObject[] lights;
        public GameObject[] lightsLeft;
        public GameObject[] lightsRight;
        /// <summary>
        /// Index into frames; it wraps around at both ends.
        /// </summary>
        private int _currentFrameID = 0;
        /// <summary>
        /// Also the number of lit slots, so lights, lightsLeft and lightsRight each need at least
        /// as many entries as there are calls to ActivateLight.
        /// </summary>
        private int _lightsActivated = 0;
        private bool _drag = false;

        public void ActivateLight() {
            _lightsActivated++;
            // Relights every slot up to the count; for example, the third call turns on indices 0,
            // 1 and 2 in all three arrays.
            for(int i = 0; i < _lightsActivated; ++i) {
                lights[i].SetActive(true);
                lightsLeft[i].SetActive(true);
                lightsRight[i].SetActive(true);
            }

            // The safe can open here, when the fourth light arrives while frame 0 shows, or after
            // a drag lands on frame 0.
            if(_lightsActivated == 4 && _currentFrameID == 0) {
                AudioManager.Instance.PlaySound("CreakDoor");
                gameObject.SetActive(false);
                frames[0].SetActive(false);
                openedFrame.SetActive(true);
            }
        }

        public override void OnDragEvent() {
            if(_drag) {
                // Takes one step once the object has moved 0.5 units left or right of x 0.
                if(Mathf.Abs(_transform.localPosition.x) >= 0.5f) {
                    frames[_currentFrameID].SetActive(false);

                    if(_transform.localPosition.x <= -0.5f) {
                        _currentFrameID--;
                    } else if(_transform.localPosition.x >= 0.5f) {
                        _currentFrameID++;
                    }

                    // Wraps around: with 4 frames, stepping left from 0 gives 3, and stepping
                    // right from 3 gives 0.
                    if(_currentFrameID < 0) {
                        _currentFrameID = frames.Length - 1;
                    }

                    if(_currentFrameID >= frames.Length) {
                        _currentFrameID = 0;
                    }

                    frames[_currentFrameID].SetActive(true);
                    // Cleared so that one press steps only once, however far it is dragged.
                    _drag = false;

                    if(_lightsActivated == 4 && _currentFrameID == 0) {
                        AudioManager.Instance.PlaySound("CreakDoor");
                        gameObject.SetActive(false);
                        frames[0].SetActive(false);
                        openedFrame.SetActive(true);
                    }
                }
            }
        }

        public override void OnPointerUpEvent() {
            _drag = false;
            // Snaps back to (0, 3, 0), so the next drag measures its 0.5 threshold from x 0 again.
            _transform.localPosition = Vector3.up * 3;
        }

        public override void OnPointerDownEvent() {
            _drag = true;
        }
    }
}
