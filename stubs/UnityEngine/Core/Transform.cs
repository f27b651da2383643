// Stand-in for Unity's Transform and RectTransform, written for this project (Unity is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 _lp;
        internal Quaternion _lr = Quaternion.identity;
        internal Vector3 _ls = Vector3.one;

        public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
        public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
        public Vector3 localScale { get { return _ls; } set { _ls = value; } }
        public Vector3 localEulerAngles { get { return _lr.eulerAngles; } set { _lr = Quaternion.Euler(value); } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(_lp, _lr, _ls);
                return (object)_parent == null ? m : _parent.localToWorldMatrix * m;
            }
        }
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get { return (object)_parent == null ? _lp : _parent.localToWorldMatrix.MultiplyPoint3x4(_lp); }
            set { _lp = (object)_parent == null ? value : _parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }
        public Quaternion rotation
        {
            get { return (object)_parent == null ? _lr : _parent.rotation * _lr; }
            set { _lr = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        /// <summary>
        /// The parent's scale is multiplied axis by axis and rotation is ignored, unlike Unity,
        /// where lossyScale is derived from the full world matrix and so is also affected by
        /// rotated parents.
        /// </summary>
        public Vector3 lossyScale => (object)_parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls);

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform p) { for (Transform t = this; (object)t != null; t = t._parent) if (ReferenceEquals(t, p)) return true; return false; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == _parent || ((object)p != null && p.IsChildOf(this))) return;
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                if ((object)p != null)
                {
                    Vector3 ps = p.lossyScale;
                    ws = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
                }
                _ls = ws;
            }
            Host.ActiveChanged(go, was);
        }

        // Moves this transform under p (or to the scene roots) without touching local values or running messages.
        internal void Attach(Transform p)
        {
            if ((object)_parent != null) _parent.children.Remove(this); else Host.roots.Remove(gameObject);
            _parent = p;
            if ((object)p != null) p.children.Add(this); else Host.roots.Add(gameObject);
        }
    }

    // Anchors and pivot sit at the parent's centre, so anchoredPosition is localPosition's x and y.
    public class RectTransform : Transform
    {
        internal Vector2 _sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get { return new Vector2(_lp.x, _lp.y); } set { _lp = new Vector3(value.x, value.y, _lp.z); } }
        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
    }
}
