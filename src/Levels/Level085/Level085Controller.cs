/*
 * Collects up to 25 child cells on wake. When every cell shows its required sprite, it disables
 * all cells and runs a finish routine: a staggered blink, a second blink of every cell, a success
 * sound, a slide out, the tip rising and level completion.
 */
using System.Collections;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level085 {

    public class Level085Controller : CacheBehaviour {
        public Sprite[] cellSprites;
        public Level085Cell[] cells;
        public Transform tip;

        public override void Awake() {
            base.Awake();
            // The inspector array is replaced by 25 slots, filled in child order, so the object is
            // expected to have exactly 25 cell children.
            cells = new Level085Cell[25];
            var cellIndex = 0;
            for (var childID = 0; childID < _transform.childCount; childID++) {
                var cell = _transform.GetChild(childID).GetComponent<Level085Cell>();
                if (cell != null) {
                    cells[cellIndex] = cell;
                    cellIndex++;
                }
            }
        }

        private IEnumerator CompleteRoutine() {
            for (var id = 0; id < cells.Length; id++) {
                // Cell i starts blinking after 0.1 × i seconds, so the 25th cell starts at 2.4
                // seconds.
                cells[id].FadeInOut(0.1f * id, true);
            }
            for (var id = 0; id < cells.Length; id++) {
                // A second blink sequence for every cell starts at 2.3 seconds and overlaps the
                // tail of the staggered wave.
                cells[id].FadeInOut(2.3f, false);
            }
            yield return new WaitForSeconds(2.3f);
            AudioManager.Instance.PlaySound("Success");
            yield return new WaitForSeconds(0.7f);
            Hide();
            yield return new WaitForSeconds(1f);
            AudioManager.Instance.PlaySound("Creak");
            tip.DOLocalMoveY(7.7f, 1f);
            yield return new WaitForSeconds(1f);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }

        public void Check() {
            for (var id = 0; id < cells.Length; id++) {
                if (!cells[id].Valid()) {
                    return;
                }
            }
            for (var id = 0; id < cells.Length; id++) {
                cells[id].Disable();
            }
            AudioManager.Instance.PlaySound("Success");
            StartCoroutine(CompleteRoutine());
        }

        public void Hide() {
            AudioManager.Instance.PlaySound("Show");
            _transform.DOLocalMoveX(10f, 1f).SetEase(Ease.InBack);
        }

        public void Show() {
            AudioManager.Instance.PlaySound("Show");
            _transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
        }
    }

}
