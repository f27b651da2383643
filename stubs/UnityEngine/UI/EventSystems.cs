// Stand-in for Unity's UI package (EventSystems: UIBehaviour, pointer handlers, EventSystem), written for this project (Unity is not available here).
// The host presses, drags and releases on a given GameObject; delivery follows Unity's ExecuteEvents and input module rules.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector3 worldPosition;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public RaycastResult pointerCurrentRaycast;
        public GameObject pointerPress;
    }

    // The scene's event system; its static members are the host's single pointer.
    public class EventSystem : UIBehaviour
    {
        public const float dragThreshold = 10f;
        static PointerEventData _pointer;
        static GameObject _click, _drag;
        static bool _dragging, _eligible;

        static EventSystem()
        {
            Host.onReset += () => _pointer = null;
        }

        public static void Press(GameObject target, Vector2 screenPosition)
        {
            _pointer = null;
            if (!Hit(target))
                return;
            PointerEventData d = new PointerEventData();
            d.position = d.pressPosition = screenPosition;
            d.pointerCurrentRaycast = Cast(target, screenPosition);
            _pointer = d;
            _dragging = false;
            _eligible = true;
            GameObject down = Handler<IPointerDownHandler>(target);
            Send<IPointerDownHandler>(down, h => h.OnPointerDown(d));
            _click = Handler<IPointerClickHandler>(target);
            d.pointerPress = down != null ? down : _click;
            _drag = Handler<IDragHandler>(target);
        }

        public static void Drag(GameObject over, Vector2 screenPosition)
        {
            PointerEventData d = _pointer;
            if (d == null)
                return;
            d.position = screenPosition;
            d.pointerCurrentRaycast = Cast(over, screenPosition);
            if (_drag == null)
                return;
            if (!_dragging && Vector2.Distance(screenPosition, d.pressPosition) >= dragThreshold)
            {
                _dragging = true;
                if (d.pointerPress != _drag)
                {
                    // Unity cancels the press when another object takes the drag: up now, no click later.
                    Send<IPointerUpHandler>(d.pointerPress, h => h.OnPointerUp(d));
                    d.pointerPress = null;
                    _eligible = false;
                }
            }
            if (_dragging)
                Send<IDragHandler>(_drag, h => h.OnDrag(d));
        }

        public static void Release(GameObject over, Vector2 screenPosition)
        {
            PointerEventData d = _pointer;
            if (d == null)
                return;
            _pointer = null;
            d.position = screenPosition;
            d.pointerCurrentRaycast = Cast(over, screenPosition);
            Send<IPointerUpHandler>(d.pointerPress, h => h.OnPointerUp(d));
            GameObject click = Handler<IPointerClickHandler>(d.pointerCurrentRaycast.gameObject);
            if (_eligible && _click != null && click == _click)
                Send<IPointerClickHandler>(_click, h => h.OnPointerClick(d));
        }

        public static void Click(GameObject target)
        {
            if (target == null)
                return;
            Vector2 p = ScreenPositionOf(target);
            Press(target, p);
            Release(target, p);
        }

        // A world object (one with a Collider2D, or no RectTransform) is projected by Camera.main; a UI object's world position is in screen pixels.
        public static Vector2 ScreenPositionOf(GameObject go)
        {
            Vector3 p = go.transform.position;
            bool ui = go.transform is RectTransform && go.GetComponent<Collider2D>() == null;
            if (ui || Camera.main == null)
                return p;
            return Camera.main.WorldToScreenPoint(p);
        }

        // Hit through an enabled Collider2D (world) or an enabled raycast-target Graphic (UI; world text is on no canvas).
        static bool Hit(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
                return false;
            foreach (Component c in go.GetComponents<Component>())
            {
                Collider2D col = c as Collider2D;
                Graphic g = c as Graphic;
                if ((col != null && col.enabled) || (g != null && g.enabled && g.raycastTarget && !(g is TMPro.TextMeshPro)))
                    return true;
            }
            return false;
        }

        static RaycastResult Cast(GameObject go, Vector2 screen)
        {
            RaycastResult r = new RaycastResult();
            if (!Hit(go))
                return r;
            Vector3 w = Camera.main != null ? Camera.main.ScreenToWorldPoint(screen) : (Vector3)screen;
            w.z = go.transform.position.z;
            r.gameObject = go;
            r.worldPosition = w;
            return r;
        }

        // Handlers on an object that may receive an event: components implementing T that are active and enabled (non-behaviours always).
        static List<T> Handlers<T>(GameObject go) where T : class
        {
            List<T> list = new List<T>();
            if (go == null || !go.activeInHierarchy)
                return list;
            foreach (Component c in go.GetComponents<Component>())
            {
                T h = c as T;
                Behaviour b = c as Behaviour;
                if (h != null && (b == null || b.isActiveAndEnabled))
                    list.Add(h);
            }
            return list;
        }

        // The first object from go up through its parents that has a handler for T.
        static GameObject Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0)
                    return t.gameObject;
            return null;
        }

        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            foreach (T h in Handlers<T>(go))
            {
                try
                {
                    call(h);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
