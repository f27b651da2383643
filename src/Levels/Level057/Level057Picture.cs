/*
 * Starts the tile puzzle when the picture is clicked. The collider is disabled so this only
 * happens once. The picture slides away, and then the board is shown and shuffled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;

namespace Game.Levels.Level057
{
    [RequireComponent(typeof(Collider2D))]
    public class Level057Picture : CacheBehaviour, IPointerClickHandler
    {
        public Level057Controller controller;

        public void OnPointerClick(PointerEventData eventData)
        {
            _collider2D.enabled = false;
            _transform.DOLocalMoveX(7f, 0.5f).OnComplete(delegate
            {
                controller.Show();
                controller.Shuffle();
            }).SetEase(Ease.InBack);
        }
    }
}
