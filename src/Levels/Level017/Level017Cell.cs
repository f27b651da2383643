/*
 * A cell that toggles on and off with a 0.2 s fade when clicked, and asks the controller to check
 * the puzzle when each fade finishes.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level017
{
    public class Level017Cell : MonoBehaviour, IPointerClickHandler
    {
        private bool _isTurnedOn;
        private SpriteRenderer _renderer;
        private Collider2D _collider;

        public bool required;

        public Level017Controller controller;
        
        private void Start()
        {
            _renderer = GetComponent<SpriteRenderer>();
            _collider = GetComponent<Collider2D>();
        }

        public void Disable()
        {
            _collider.enabled = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _isTurnedOn = !_isTurnedOn;

            // DOKill does not complete the killed fade, so after rapid clicks only the last fade's
            // callback runs the check.
            _renderer.DOKill();
            AudioManager.Instance.PlaySound("PushCell"); 
            
            if (_isTurnedOn)
            {
                _renderer.DOFade(1f, .2f).OnComplete(OnFadeComplete);
            }
            else
            {
                _renderer.DOFade(0f, .2f).OnComplete(OnFadeComplete);
            }
        }

        private void OnFadeComplete()
        {
            controller.CheckPuzzle();
        }

        public bool Valid()
        {
            // A cell is valid when its state matches required, so cells that are not required must
            // be left off.
            return _isTurnedOn == required;
        }
    }
}
