/*
 * Builds one button per level when the dialog wakes, and on each show scrolls the list to the last
 * button whose state is not Closed. Buttons are loaded from GameManager's levels in index order up
 * to maxLevelId. Scrolling waits until the end of the frame before positioning the container.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Data;
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Dialogs
{
    public class UILevelsDialog : UIDialog
    {
        public ScrollRect scrollRectComponent;
        public Transform levelButtonsContainer;
        public GameObject levelButtonPrefab;
        private List<UILevelButton> _levelButtons;

        public override void Awake()
        {
            _levelButtons = new List<UILevelButton>();
            var levelDatas = GameManager.Instance.levels;

            // Reads indices 0 to maxLevelId - 1 of levels, so levels must hold at least maxLevelId
            // entries.
            for (int i = 0; i < GameManager.Instance.maxLevelId; i++)
            {
                var buttonGO = Instantiate(levelButtonPrefab, levelButtonsContainer, false);
                var buttonComponent = buttonGO.GetComponent<UILevelButton>();
                buttonComponent.Load(levelDatas[i]);
                _levelButtons.Add(buttonComponent);
            }
            base.Awake();
        }

        public override void Show(System.Action callback = null, float time = 0.3f, IDialogData data = null)
        {
            // Only the callback is passed on; time and data fall back to the base method's
            // defaults.
            base.Show(callback);

            RectTransform targetButtonTransform = null;
            
            // Searching from the end finds the highest level that is not Closed. If every button
            // is Closed, no scroll happens.
            for (int i = _levelButtons.Count - 1; i >= 0; i--)
            {
                if (_levelButtons[i].GetState() != LevelData.State.Closed)
                {
                    targetButtonTransform = _levelButtons[i].transform as RectTransform;
                    StartCoroutine(ScrollToButtonRoutine(targetButtonTransform));
                    break;
                }
            }
        }
        
        /// <summary>
        /// Example: a button at y -900 in an 800-high dialog inside a 2000-high container gives 900
        /// - 400 + 65 = 565. That lies within 0 to 2000 - 400 - 150 = 1450, so the container moves
        /// to 565.
        /// </summary>
        private IEnumerator ScrollToButtonRoutine(RectTransform targetButtonTransform)
        {
            // Deferred to the end of the frame so the positions and sizes read below reflect that
            // frame's layout.
            yield return new WaitForEndOfFrame();

            // Scrolls the button to 65 short of half the dialog height, kept between the top of the
            // list and the furthest scroll that the container's height allows.
            var yPosition = Mathf.Clamp(-targetButtonTransform.anchoredPosition.y - (transform as RectTransform).sizeDelta.y / 2 + 65, 0, (levelButtonsContainer as RectTransform).sizeDelta.y - (transform as RectTransform).sizeDelta.y / 2 - 150);
            (levelButtonsContainer as RectTransform).anchoredPosition = new Vector2(0, yPosition);
        }

        public void Continue()
        {
            UIManager.Instance.HideDialog();
        }
    }
}
