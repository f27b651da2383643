using UnityEngine;

namespace Game.Behaviours
{
    /// <summary>
    /// Base of most game components: gives them their Transform, SpriteRenderer and Collider2D,
    /// looked up on first use, so they are there even before Awake or for a component that never
    /// woke. The messages are virtual and empty.
    /// </summary>
    public class CacheBehaviour : MonoBehaviour
    {
        private Transform _cacheTransform;
        private SpriteRenderer _cacheSpriteRenderer;
        private Collider2D _cacheCollider2D;

        protected Transform _transform
        {
            get { return _cacheTransform != null ? _cacheTransform : (_cacheTransform = transform); }
        }

        protected SpriteRenderer _spriteRenderer
        {
            get { return _cacheSpriteRenderer != null ? _cacheSpriteRenderer : (_cacheSpriteRenderer = GetComponent<SpriteRenderer>()); }
        }

        protected Collider2D _collider2D
        {
            get { return _cacheCollider2D != null ? _cacheCollider2D : (_cacheCollider2D = GetComponent<Collider2D>()); }
        }

        public virtual void Awake() {}

        public virtual void Start() {}

        public virtual void Update() {}

        public virtual void OnEnable() {}

        public virtual void OnDisable() {}
    }
}
