/*
 * Chest that the player drags sideways. If it is released at local x 0.3 or less, it locks in
 * place and springs to the left drag limit.
 */
using DG.Tweening;
using Game.Behaviours;

namespace Game.Levels.Level058
{
    public class Level058Chest : DragBehaviour
    {
        public override void OnPointerUpEvent()
        {
            if(_transform.localPosition.x <= 0.3f)
            {
                enabled = false;
                _collider2D.enabled = false;
                _transform.DOLocalMoveX(horizontalLimits.x, 0.5f).SetEase(Ease.OutBack);
            }
        }
    }
}
