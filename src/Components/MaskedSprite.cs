/*
 * Gives this sprite's renderer its own mask texture. On Awake it reads the renderer's property
 * block, sets _MaskTex to the mask sprite's texture and writes the block back, so other block
 * values are kept.
 */
using UnityEngine;

namespace Game.Components
{
    public class MaskedSprite : MonoBehaviour
    {
        public Sprite maskSprite;
		
        private SpriteRenderer _renderer;
        private MaterialPropertyBlock _materialProperties;
		
        private void Awake()
        {
            _renderer = GetComponent<SpriteRenderer>();
            _materialProperties = new MaterialPropertyBlock();
            _renderer.GetPropertyBlock(_materialProperties);
            _materialProperties.SetTexture("_MaskTex", maskSprite.texture);
            _renderer.SetPropertyBlock(_materialProperties);
        }
    }
}
