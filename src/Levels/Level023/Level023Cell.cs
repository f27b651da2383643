/*
 * A cell in a swap puzzle that holds one element and forwards its clicks to the controller.
 * SwitchWith swaps elements with another cell and then asks the controller to check the puzzle.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level023
{
    public class Level023Cell : MonoBehaviour, IPointerClickHandler
    {
        public Transform currentElement;
        public Transform requiredElement;
        public Level023Controller controller;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            controller.SelectCell(this);
        }

        public void Select()
        {
            currentElement.DOKill();
            // Selection shrinks the element to 1/1.5, about 0.67 of full size; DOKill first stops
            // any running scale or rotation on it.
            currentElement.DOScale(Vector3.one / 1.5f, .3f);
        }

        public void Deselect()
        {
            currentElement.DOKill();
            currentElement.DOScale(Vector3.one, .3f);
        }

        public void RotateOut()
        {
            currentElement.DOScale(Vector3.zero, .3f);
            currentElement.DOLocalRotate(new Vector3(0, 0, 180), .3f);
        }

        public void RotateIn()
        {
            currentElement.DOScale(Vector3.one, .3f);
            currentElement.DOLocalRotate(Vector3.zero, .3f);
        }

        public void SwitchWith(Level023Cell cell)
        {
            RotateOut();
            cell.RotateOut();

            // The coroutine runs on this cell, so this cell must stay active until the swap ends.
            StartCoroutine(Switch(cell));
        }

        private IEnumerator Switch(Level023Cell cell)
        {
            // The 0.5 s wait outlasts the 0.3 s shrink, so the elements are reparented while they
            // are invisible.
            yield return new WaitForSeconds(.5f);
            
            var tmpElement = currentElement;
            
            currentElement = cell.currentElement;
            currentElement.SetParent(transform);
            
            cell.currentElement = tmpElement;
            cell.currentElement.SetParent(cell.transform);

            currentElement.localPosition = Vector3.zero;
            cell.currentElement.localPosition = Vector3.zero;
            
            RotateIn();
            cell.RotateIn();

            // The check waits until the 0.3 s grow-in has finished, about 1 s after the swap
            // began.
            yield return new WaitForSeconds(.5f);

            controller.Check();
        }

        public void TurnOff()
        {
            enabled = false;
        }

        public bool Valid()
        {
            // Compares object identity, so the required element must be that exact Transform, not
            // a look-alike.
            return currentElement.Equals(requiredElement);
        }
    }
}
