/*
 * Holds a bottle's power as a count of lit cells, where the capacity is the number of cells.
 * SetPower steps the power one unit every 0.1 seconds toward a target, redraws the cells after
 * each step, and keeps the bottle locked until the steps and any callback are done.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Game.Levels.Level084 {

    public class Level084Bottle : MonoBehaviour {
        public Sprite activatedView;
        public Sprite deactivatedView;
        public SpriteRenderer[] cells;

        private bool _locked;

        private int _power;

        public int GetPower() {
            return _power;
        }

        public int GetCapacity() {
            return cells.Length;
        }

        public int GetFreeSpace() {
            return cells.Length - _power;
        }

        public void SetPower(int targetPower, Action callback) {
            StartCoroutine(UpdatePower(targetPower, callback));
        }

        public bool Locked() {
            return _locked;
        }

        private IEnumerator UpdatePower(int targetPower, Action callback) {
            _locked = true;
            // For example, going from power 2 to a target of 5 lights three cells over 0.3
            // seconds, and a target equal to the current power skips the loop.
            while (targetPower != _power) {
                if (_power < targetPower) {
                    _power++;
                } else {
                    _power--;
                }
                UpdateCellsView();
                yield return new WaitForSeconds(0.1f);
            }
            if (callback == null) {
                _locked = false;
            } else {
                // The extra wait lets the last lit cell show before the callback runs, and the
                // lock holds until the callback returns.
                yield return new WaitForSeconds(0.1f);
                callback();
                _locked = false;
            }
        }

        private void UpdateCellsView() {
            // All cells are reset first, so lowering the power also switches off the cells above
            // it.
            for (var id = 0; id < cells.Length; id++) {
                cells[id].sprite = deactivatedView;
            }
            for (var id = 0; id < _power; id++) {
                cells[id].sprite = activatedView;
            }
        }
    }

}
