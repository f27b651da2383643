/*
 * Runs a ring-rotation puzzle. Each circle is an array of position slots, and rotating a circle
 * shifts every slot's type and figure one index forward, with the last one wrapping to the first.
 * Start scrambles the circles with six instant rotations and Show slides the panel in. Each
 * animated rotation ends by calling CheckPuzzle, which completes the level once every slot's
 * current type equals its required type. The locked flag lets only one rotation run at a time.
 */
using System;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

public class Level096Controller : MonoBehaviour
{
    public enum Type : int
    {
        RED,
        GREEN,
        BLUE,
        DEFAULT
    }

    [Serializable]
    public struct Circle
    {
        public Level096Position[] positions;
    }

    public Circle[] circles;
    public Collider2D buttonCollider;

    /// <summary>
    /// Set while a rotation runs. The instant path clears it at once, but the animated path clears
    /// it only when the last figure's tween completes, so taps in between are dropped.
    /// </summary>
    private bool locked;

    /// <summary>
    /// Instant rotations skip CheckPuzzle, so the scramble cannot trigger completion.
    /// </summary>
    void Start()
    {
        RotateCircle(0, true);
        RotateCircle(2, true);
        RotateCircle(1, true);
        RotateCircle(1, true);
        RotateCircle(0, true);
        RotateCircle(2, true);
    }

    public void Show()
    {
        AudioManager.Instance.PlaySound("Toggle");

        buttonCollider.enabled = false;

        gameObject.SetActive(true);

        transform.DOLocalMoveX(0.0f, 1.0f).SetEase(Ease.OutBack);
    }

    public void CheckPuzzle()
    {
        for (var i = 0; i < circles.Length; i++)
        {
            for (var j = 0; j < circles[i].positions.Length; j++)
            {
                if (!circles[i].positions[j].currentType.Equals(circles[i].positions[j].requiredType))
                {
                    return;
                }
            }
        }

        AudioManager.Instance.PlaySound("Success");
        transform.DOLocalMoveX(10.0f, 1.0f).SetDelay(1.0f).SetEase(Ease.InBack).OnComplete(() => {
            gameObject.SetActive(false);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel(null);
        }).OnStart(() => {
            AudioManager.Instance.PlaySound("Toggle");
        });
    }

    public void RotateCircle(int id)
    {
        RotateCircle(id, false);
    }

    public void RotateCircle(int id, bool fast)
    {
        if (!locked) {
            locked = true;

            // Circle is a struct, so this is a copy, but its positions array is shared, so the
            // writes below change the stored circle.
            var circle = circles[id];
            // The last slot's type and figure are saved before the loop overwrites them, and they
            // then wrap into slot 0. Example: types [RED, GREEN, BLUE] become [BLUE, RED, GREEN].
            var type = circle.positions[circle.positions.Length - 1].currentType;
            var figure = circle.positions[circle.positions.Length - 1].figure;

            for (var i = circle.positions.Length - 1; i > 0; i--) {
                circle.positions[i].currentType = circle.positions[i - 1].currentType;
                circle.positions[i].figure = circle.positions[i - 1].figure;
                circle.positions[i].figure.parent = circle.positions[i].transform;
                
                if (fast) {
                    circle.positions[i].figure.localPosition = Vector3.zero;
                } else {
                    circle.positions[i].figure.DOLocalMove(Vector3.zero, 0.3f);
                }
            }

            circle.positions[0].currentType = type;
            circle.positions[0].figure = figure;
            circle.positions[0].figure.parent = circle.positions[0].transform;

            if (fast) {
                circle.positions[0].figure.localPosition = Vector3.zero;
                locked = false;
            } else {
                AudioManager.Instance.PlaySound("Flip");
                circle.positions[0].figure.DOLocalMove(Vector3.zero, 0.3f).OnComplete(()=>{
                    CheckPuzzle();
                    locked = false;
                });
            }
        }
    }
}
