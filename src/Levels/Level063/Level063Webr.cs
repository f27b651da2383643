/*
 * Lets a web be worn away by dragging. Picking up an entity turns on the web's collider and hides
 * the broom shadow. A SelectCellEvent unlocks damage and a DeselectCellEvent locks it again. Each
 * drag event while unlocked takes 0.01 of health. At zero the web fades out, plays the door sound
 * and completes the level.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using DG.Tweening;

namespace Game.Levels.Level063 {
    public class Level063Webr : DragBehaviour {
        public GameObject broomShadow;
        /// <summary>
        /// Starts at 1 and loses 0.01 per unlocked drag event, so clearing the web takes roughly
        /// 100 drag events; float rounding can shift the exact count by one.
        /// </summary>
        private float _health = 1;
        /// <summary>
        /// Starts locked, so drag events do nothing until a SelectCellEvent arrives.
        /// </summary>
        private bool _locked = true;

        public override void Start() {
            base.Start();
            EventsManager.Instance.AddListener<SelectCellEvent>(OnBroomSelect);
            EventsManager.Instance.AddListener<DeselectCellEvent>(OnBroomDeselect);
            EventsManager.Instance.AddListener<PickupEntityEvent>(OnBroomPicked);
        }

        private void OnBroomSelect(SelectCellEvent eventData) {
            _locked = false;
        }

        private void OnBroomDeselect(DeselectCellEvent eventData) {
            _locked = true;
        }

        private void OnBroomPicked(PickupEntityEvent eventData) {
            _collider2D.enabled = true;
            broomShadow.SetActive(false);
            // Unsubscribes after the first pickup event, so later pickups leave the collider and
            // shadow alone.
            EventsManager.Instance.RemoveListener<PickupEntityEvent>(OnBroomPicked);
        }

        public override void OnDragEvent() {
            if(!_locked) {
                _health -= 0.01f;
                if(_health <= 0) {
                    enabled = false;
                    // With the collider off, no new drags reach the web during the half-second
                    // fade.
                    _collider2D.enabled = false;
                    _spriteRenderer.DOFade(0, 0.5f).OnComplete(() => {
                        gameObject.SetActive(false);
                        AudioManager.Instance.PlaySound("OpenDoors");
                        GameManager.Instance.CompleteLevel(null);
                    });
                    // The select and deselect listeners are removed only here, so they stay
                    // registered until the web is cleared.
                    EventsManager.Instance.RemoveListener<SelectCellEvent>(OnBroomSelect);
                    EventsManager.Instance.RemoveListener<DeselectCellEvent>(OnBroomDeselect);
                }
            }
        }
    }
}
