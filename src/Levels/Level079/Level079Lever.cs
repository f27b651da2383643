/*
 * Plays a reusable lever animation on click. The lever moves down, submits the ball's current
 * color to the controller when the down move ends, and then moves back up.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine.EventSystems;

namespace Game.Levels.Level079 {

    public class Level079Lever : CacheBehaviour, IPointerClickHandler {
        public Level079DirtController controller;

        private Sequence sequence;

        public override void Start() {
            sequence = DOTween.Sequence();
            // Auto-kill is off so the same sequence survives completion and can be rewound and
            // replayed on every click.
            sequence.SetAutoKill(false);
            sequence.Append(_transform.DOLocalMoveY(0.39f, 0.2f).OnComplete(() => {
                controller.EnterColor();
            }));
            sequence.Append(_transform.DOLocalMoveY(1.132f, 0.2f));
            sequence.Pause();
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            // A click is ignored while the controller is disabled or while the previous pull is
            // still animating.
            if (controller.enabled && !sequence.IsPlaying()) {
                AudioManager.Instance.PlaySound("Chain");
                sequence.Rewind(true);
                sequence.Play();
            }
        }
    }

}
