// Stand-in for Unity's UI package (Graphic, Image, Text, Button and the other UI components), written for this project (Unity is not available here).
// Graphics hold data only; nothing is drawn. An enabled Graphic with raycastTarget makes its object hit by pointer events.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        protected virtual void UpdateGeometry() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize()
        {
            if (sprite != null)
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic { }

    public class Text : MaskableGraphic
    {
        public string text;
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable { }

    public class ScrollRect : UIBehaviour { }

    public class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio = 1f;
    }
}
