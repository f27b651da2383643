/*
 * A rotating circle that, when released within 15 degrees of upright, snaps to zero and then asks
 * the controller to check the puzzle.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level021
{
    public class Level021Circle : RotateBehaviour
    {
        public Level021Controller controller;
        private Collider2D _collider;

        public override void Start()
        {
            base.Start();
            _collider = GetComponent<Collider2D>();
        }

        public override void OnPointerDownEvent()
        {
            DOTween.Kill(_transform);
        }
        
        public override void OnPointerUpEvent()
        {
            // If it is released farther off, the circle stays where it was left and no check runs.
            if (PlacedRight())
            {
                _transform.DOLocalRotate(Vector3.zero, .5f).OnComplete(delegate
                {
                    controller.CheckPuzzle();
                });
            }
        }

        public bool PlacedRight()
        {
            // DeltaAngle handles wraparound: z 350 gives 10 and passes, while z 200 gives 160 and
            // fails.
            var distance = Mathf.Abs(Mathf.DeltaAngle(_transform.rotation.eulerAngles.z, 0));
            return distance <= 15f;
        }

        public void TurnOff()
        {
            _collider.enabled = false;
        }
    }
}
