/*
 * Shows text labels that pop up at a world position and drift upward before being reused. Awake
 * registers with UIManager, fills a stack with ten inactive labels parented here, and caches a
 * Canvas size. ShowNotification takes a label, places it and starts a one-second tween. The
 * tween's completion hides the label and pushes it back. Labels made when the stack is empty are
 * also pushed back, so the pool can grow past ten.
 */
using Game.Managers;
using UnityEngine;
using TMPro;
using DG.Tweening;

using System.Collections.Generic;

namespace Game.UI.Hog
{
    public class UINotifications : MonoBehaviour
    {
        public TextMeshProUGUI notificationPrefab;

        private Vector2 _canvasSize;
        private Stack<TextMeshProUGUI> _labels;

        void Awake()
        {
            UIManager.Instance.SetNotificationsController(this);

            _labels = new Stack<TextMeshProUGUI>();
            for(int i = 0; i < 10; i ++)
            {
                TextMeshProUGUI label = Instantiate(notificationPrefab);
                label.transform.SetParent(transform, false);
                label.gameObject.SetActive(false);
                
                _labels.Push(label);
            }

            // Takes whichever Canvas FindObjectOfType returns, and its sizeDelta is used as the
            // canvas size for positioning.
            Canvas canvas = FindObjectOfType(typeof(Canvas)) as Canvas;
            _canvasSize = canvas.transform.GetComponent<RectTransform>().sizeDelta;
        }
        private TextMeshProUGUI GetLabel()
        {
            if(_labels.Count > 0)
            {
                return _labels.Pop();
            }
            else
            {
                return Instantiate(notificationPrefab, transform);
            }
        }
        public void ShowNotification(string text, Vector3 position)
        {
            TextMeshProUGUI label = GetLabel();
            label.gameObject.SetActive(true);
            label.text = text;

            Vector3 viewportPosition = Camera.main.WorldToViewportPoint(position);
            // Maps viewport 0–1 to coordinates centred on the canvas. On a 1080×1920 canvas,
            // viewport (0.5, 0.5) becomes (0, 0) and (1, 1) becomes (540, 960).
            label.transform.localPosition = new Vector3(viewportPosition.x * _canvasSize.x - _canvasSize.x / 2, viewportPosition.y * _canvasSize.y - _canvasSize.y / 2, 0f);

            // The target is read after localPosition is set, so the label rises 100 units from
            // where it was just placed.
            label.rectTransform.DOAnchorPos(label.transform.GetComponent<RectTransform>().anchoredPosition + new Vector2(0, 100), 1f).OnComplete(delegate
            {
                label.gameObject.SetActive(false);
                _labels.Push(label);
            });
        }
    }
}
