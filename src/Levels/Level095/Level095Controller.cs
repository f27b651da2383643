/*
 * Moves a ball along links between points in response to swipes. MoveBall gathers the links
 * touching the ball's current point, keeping dynamic ones only when the centre piece's rotation
 * equals their required value. It takes the first link whose direction lies within 45° of the
 * swipe and tweens the ball to that link's far end. The controller stays disabled while the ball
 * moves, which blocks swipes and centre rotations. Reaching requiredBallPoint completes the level,
 * and any other point re-enables input.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level095
{
    public class Level095Controller : MonoBehaviour
    {
        [System.Serializable]
        public class Link
        {
            public Transform pointLeft;
            public Transform pointRight;
            public bool dynamic;
            public int requiredRotation;
        }

        [HideInInspector] public Link[] links;
        public Transform ball;
        public Transform initialBallPoint;
        public Transform requiredBallPoint;
        public Level095Center rotatingPart;
        public Collider2D buttonCollider;

        private Transform _currentBallPoint;
        private List<Link> _linksCache;

        void Awake()
        {
            ball.position = initialBallPoint.position;
            _currentBallPoint = initialBallPoint;
        }

        public void Show()
        {
            Managers.AudioManager.Instance.PlaySound("Toggle");

            buttonCollider.enabled = false;

            gameObject.SetActive(true);

            transform.DOLocalMoveX(0.0f, 1.0f).SetEase(Ease.OutBack);
        }

        public void MoveBall(float angle)
        {
            enabled = false;

            // The list is reused across moves and cleared each time.
            if (_linksCache == null) {
                _linksCache = new List<Link>();
            }

            _linksCache.Clear();

            for (var i = 0; i < links.Length; i++) {
                if (links[i].pointLeft.Equals(_currentBallPoint) || links[i].pointRight.Equals(_currentBallPoint)) {
                    if (!links[i].dynamic || (links[i].dynamic && links[i].requiredRotation == rotatingPart.GetRotation())) {
                        _linksCache.Add(links[i]);
                    }
                }
            }

            for (var i = 0; i < _linksCache.Count; i++) {
                var targetPoint = _linksCache[i].pointLeft;

                if (_linksCache[i].pointLeft.Equals(_currentBallPoint)) {
                    targetPoint = _linksCache[i].pointRight;
                }

                var barAngleDirection = (Vector2)(targetPoint.position - _currentBallPoint.position);
                var barAngle = Mathf.Atan2(barAngleDirection.y, barAngleDirection.x) * Mathf.Rad2Deg;

                if (CompareAngles(angle, barAngle)) {
                    // The duration is half the world distance, so 3 units take 1.5 s.
                    var time = Vector2.Distance(_currentBallPoint.position, targetPoint.position) * 0.5f;
                    _currentBallPoint = targetPoint;
                    // Reparenting to the target point's parent makes the ball move with whatever
                    // that point is attached to.
                    ball.SetParent(_currentBallPoint.parent);
                    ball.DOMove(_currentBallPoint.position, time).OnComplete(CompleteBallMovement);
                    AudioManager.Instance.PlaySound("Ball");
                    return;
                }
            }

            // No link matched the swipe, so input is re-enabled without moving the ball.
            enabled = true;
        }

        private void CompleteBallMovement()
        {
            if (_currentBallPoint.Equals(requiredBallPoint))
            {
                AudioManager.Instance.PlaySound("Success");
                transform.DOLocalMoveX(10.0f, 1.0f).SetDelay(1.0f).SetEase(Ease.InBack).OnComplete(() => {
                    gameObject.SetActive(false);
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel(null);
                }).OnStart(() => {
                    AudioManager.Instance.PlaySound("Toggle");
                });
            }
            else
            {
                enabled = true;
            }
        }

        /// <summary>
        /// DeltaAngle gives the shortest signed difference, so wrap-around is handled: 350° and 10°
        /// differ by 20° and match, and a difference of exactly 45° still counts.
        /// </summary>
        public bool CompareAngles(float angleLeft, float angleRight)
        {
            var difference = Mathf.Abs(Mathf.DeltaAngle(angleLeft, angleRight));

            if (difference <= 45.0f) {
                return true;
            }

            return false;
        }
    }
}
