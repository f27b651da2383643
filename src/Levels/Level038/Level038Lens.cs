/*
 * Lets the player aim a magnifying lens at this object to light a fire, but only while the
 * selected inventory cell holds the configured entity. Pointer down stores that cell and shows the
 * lens. Each drag moves the lens to the pointer plus a fixed offset, and the closer the lens gets
 * to this object, the more opaque the ray and the louder the looping sound. At opacity 0.9 the
 * fire is lit, the darkness fades out, the tile collider is enabled and the cell is cleared.
 * Pointer up hides the lens and mutes the sound.
 */
using DG.Tweening;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level038 {
    public class Level038Lens : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
        private Vector3 _tapPosition;
        private Vector3 _initialPosition;
        private Camera _camera;
        
        /// <summary>
        /// Added to the pointer's world position so the lens sits one unit left of and two units
        /// above the finger.
        /// </summary>
        private Vector3 _deltaPosition = new Vector3(-1, 2, 0);

        public Transform lensTransform;
        public SpriteRenderer rayRenderer;
    
        public SpriteRenderer blackness;
        private Transform _transform;
        private Color _rayColor;
        private Collider2D _collider2d;

        public GameObject fire;
        public GameObject fireEffect;
        public Collider2D tileCollider;

        private Game.UI.Inventory.UICell selectedCell;
        public Entity entity;

        private AudioManager.SoundController _dragSoundController;

        void Start() {
            _camera           = Camera.main;
            _rayColor         = Color.white;
            _transform        = transform;
            _collider2d       = GetComponent<Collider2D>();
            _dragSoundController = AudioManager.Instance.PerformSoundController("Light");
            // The loop starts playing at volume 0; from then on only the volume changes, following
            // the lens distance.
            if (_dragSoundController != null) {
                _dragSoundController.SetLoop(true);
                _dragSoundController.Play();
                _dragSoundController.SetVolume(0);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Relies on the cell captured in OnPointerDown; once the fire is active the lens no
            // longer moves.
            if (!fire.activeSelf && selectedCell != null && selectedCell.GetEntity().Equals(entity)) {
                UpdateLens(eventData.position);
                _dragSoundController.SetMoveSpeed(1);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!fire.activeSelf)
            {
                selectedCell = UIManager.Instance.GetInventoryController().SelectedCell();
                if (selectedCell != null && selectedCell.GetEntity().Equals(entity))
                {
                    UpdateLens(eventData.position);
                    
                    lensTransform.gameObject.SetActive(true);
                }
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Runs on every release, whether or not the press matched the entity.
            lensTransform.gameObject.SetActive(false);
            _dragSoundController.SetVolume(0);
        }

        private void UpdateLens(Vector2 position) {
            // Screen-to-world conversion sets some z, which is then replaced by a fixed -0.1.
            var posFinal = _camera.ScreenToWorldPoint(position) + _deltaPosition;
            posFinal.z = -0.1f;
            lensTransform.position = posFinal;
            
            // Alpha is 1 minus the 2D lens-to-object distance clamped to 0..1. For example, a
            // distance of 0.25 gives alpha 0.75, and any distance of 1 or more gives 0.
            _rayColor.a                     = 1 - Mathf.Clamp(Vector2.Distance(lensTransform.position, _transform.position), 0, 1);
            rayRenderer.color               = _rayColor;
            
            _dragSoundController.SetVolume(_rayColor.a);

            // Fires when the distance is 0.1 or less. Disabling this collider and activating the
            // fire stops any later press or drag from repeating it.
            if (_rayColor.a >= 0.9f) {
                _dragSoundController.SetVolume(0);
                _dragSoundController.Stop();
                _collider2d.enabled = false;
                fireEffect.SetActive(false);
                fire.SetActive(true);
                AudioManager.Instance.PlaySound("Fireup");
                // The tile becomes clickable only after the two-second fade finishes.
                blackness.DOFade(0, 2f).OnComplete(() => {
                    blackness.gameObject.SetActive(false);
                    tileCollider.enabled = true;
                });
                
                // The lens item is used up here: the stored inventory cell is cleaned once the
                // fire is lit.
                selectedCell.Clean();
            }
        }
    }
}
