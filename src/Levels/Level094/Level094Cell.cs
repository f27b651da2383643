/*
 * Makes one rotatable wire tile. Start reads which of the four sides are open from the view
 * sprite's name. Each tap rotates the view by 90° and shifts the side flags to match, then asks
 * the controller to recheck the circuit once the tween ends. sidesUsage is scratch state for the
 * controller's path search and is cleared by Reset.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Game.Levels.Level094
{
    public class Level094Cell : MonoBehaviour, IPointerDownHandler
    {
        public const int TOP = 0;
        public const int RIGHT = 1;
        public const int BOTTOM = 2;
        public const int LEFT = 3;

        public bool[] sides;
        public bool[] sidesUsage;
        public int contactSide = 0;
        public GameObject contact = null;
        public Level094Controller controller;

        private Transform _viewTransform;
        private int _rotation = 0;
        private bool _canRotate = false;
        /// <summary>
        /// Set on tap and cleared after the rotation tween completes, so taps during the animation
        /// are ignored.
        /// </summary>
        private bool _locked;

        void Awake()
        {
            _viewTransform = transform.GetChild(0).transform;
        }

        void Start()
        {
            sides = new bool[4];

            var spriteName = _viewTransform.gameObject.GetComponent<SpriteRenderer>().sprite.name;

            // An unrecognised sprite name leaves all four sides closed.
            if (spriteName.Equals("Wire00"))
            {
                sides[TOP] = true;
                sides[RIGHT] = true;
                sides[BOTTOM] = true;
                sides[LEFT] = true;
            }
            else if (spriteName.Equals("Wire01"))
            {
                sides[TOP] = true;
                sides[RIGHT] = true;
                sides[BOTTOM] = false;
                sides[LEFT] = false;
            }
            else if (spriteName.Equals("Wire02"))
            {
                sides[TOP] = true;
                sides[RIGHT] = false;
                sides[BOTTOM] = true;
                sides[LEFT] = true;
            }
            else if (spriteName.Equals("Wire03"))
            {
                sides[TOP] = true;
                sides[RIGHT] = false;
                sides[BOTTOM] = true;
                sides[LEFT] = false;
            }

            sidesUsage = new bool[4];

            Reset();
        }

        public void Reset()
        {
            for (var i = 0; i < sidesUsage.Length; i++)
            {
                sidesUsage[i] = false;
            }
        }

        public void Rotate()
        {
            // _rotation cycles from 0 to 3 and sets the absolute target angle, 90 × _rotation.
            _rotation = (int)Mathf.Repeat(++_rotation, 4);

            // Each flag moves one index down, with TOP wrapping to LEFT. Example: Wire01, with TOP
            // and RIGHT open, becomes TOP and LEFT open.
            var topSide = sides[TOP];

            sides[TOP] = sides[RIGHT];
            sides[RIGHT] = sides[BOTTOM];
            sides[BOTTOM] = sides[LEFT];
            sides[LEFT] = topSide;

            _viewTransform.DOLocalRotate(new Vector3(0, 0, 90 * _rotation), 0.5f).SetEase(Ease.InBack).OnComplete(()=>{
                controller.CheckPuzzle();
                _locked = false;
            });
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            // A disabled controller, as after the puzzle is solved, blocks rotation.
            if (!_locked && controller.enabled) {
                _locked = true;
                AudioManager.Instance.PlaySound("Click");
                Rotate();
            }
        }
    }
}
