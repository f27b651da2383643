/*
 * On click, takes a figure of this handler's type from the pool and places it on the weigher,
 * unless the pool is empty or the weigher is already balanced.
 */
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level093
{
    public class Level093FigureHandler : MonoBehaviour, IPointerClickHandler
    {
        public Level093Weigher weigher;
        public Level093FiguresController controller;
        public Level093FiguresController.FigureType type;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (controller.HasFigure() && !weigher.completed) {
                weigher.PlaceFigure(controller.GetFigure(type));
            }
        }
    }
}
