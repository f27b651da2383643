/*
 * Runs a color-code puzzle. While a rag cell is selected, the dirt drag component is enabled, and
 * each lever pull compares the ball's color ID with the next entry of an ordered sequence. When
 * every entry matches, the listed sprites fade out together and the level completes once they
 * finish. A wrong entry resets progress to the first entry and shakes the level, and the component
 * stays disabled until the shake ends.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level079 {

    public class Level079DirtController : MonoBehaviour {
        public Transform levelTransform;
        public Level079Dirt dirtBehaviour;
        public Level079Ball ball;
        public int[] sequence;
        public SpriteRenderer[] sprites2Fade;

        private int _currentColorID;

        private void Start() {
        }

        private void Awake() {
            EventsManager.Instance.AddListener<SelectCellEvent>(OnRagSelect);
            EventsManager.Instance.AddListener<DeselectCellEvent>(OnRagDeselect);
        }

        /// <summary>
        /// The dirt calls this once it is cleared, so later select and deselect events no longer
        /// toggle the dirt component.
        /// </summary>
        public void Unlink() {
            EventsManager.Instance.RemoveListener<SelectCellEvent>(OnRagSelect);
            EventsManager.Instance.RemoveListener<DeselectCellEvent>(OnRagDeselect);
        }

        private void OnRagSelect(SelectCellEvent eventData) {
            dirtBehaviour.enabled = true;
        }

        private void OnRagDeselect(DeselectCellEvent eventData) {
            dirtBehaviour.enabled = false;
        }

        public void EnterColor() {
            var colorID = ball.GetColorID();
            if (sequence[_currentColorID] == colorID) {
                _currentColorID++;
                if (_currentColorID >= sequence.Length) {
                    // The lever checks this enabled flag, so turning it off here blocks any
                    // further pulls after success.
                    enabled = false;
                    ball.GetComponent<Collider2D>().enabled = false;
                    var fadeSequence = DOTween.Sequence();
                    for (var id = 0; id < sprites2Fade.Length; id++) {
                        fadeSequence.Join(sprites2Fade[id].DOFade(0f, 0.5f));
                    }
                    AudioManager.Instance.PlaySound("Success");
                    fadeSequence.OnComplete(() => {
                        AudioManager.Instance.PlaySound("OpenDoors");
                        GameManager.Instance.CompleteLevel();
                    });
                }
            } else {
                AudioManager.Instance.PlaySound("Error");
                // The lever ignores clicks while this is off, which keeps a new entry from
                // arriving during the shake.
                enabled = false;
                _currentColorID = 0;
                levelTransform.DOShakePosition(1f, 0.1f, 10, 90f, false).OnComplete(() => {
                    enabled = true;
                });
            }
        }
    }

}
