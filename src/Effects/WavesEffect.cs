/*
 * Drives the shader float "_EffectTime" on this object's material, wrapping from 0 to 1 every ten
 * seconds of fixed-step time.
 */
using UnityEngine;

namespace Game.Effects
{
    public class WavesEffect : MonoBehaviour
    {
        private Material _effectMaterial;
		private float _time;

		void Awake()
		{
			if(GetComponent<SpriteRenderer>() != null)
			{
				_effectMaterial = GetComponent<SpriteRenderer>().material;
			}
            // When a MeshFilter is present, the MeshRenderer's material replaces any material
            // taken from a SpriteRenderer.
            if(GetComponent<MeshFilter>() != null)
            {
                _effectMaterial = GetComponent<MeshRenderer>().material;
            }
		}
		void FixedUpdate()
		{
			if(_effectMaterial != null)
			{
                // Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 step,
                // each tick adds 0.002, and Mathf.Repeat wraps the value back into the range 0 to
                // 1.
                _time = Mathf.Repeat(_time + Time.deltaTime / 10f, 1f);
                _effectMaterial.SetFloat("_EffectTime", _time);
			}
		}
	}
}
