/*
 * Any click on this object tells UIManager to complete the current tutorial state.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.UI.Tutorial
{
    public class UITutorialContinue : MonoBehaviour, IPointerClickHandler
    {
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            UIManager.Instance.CompleteTutorialState();
        }
    }
}
