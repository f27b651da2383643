using UnityEngine;
using UnityEngine.UI;

public class StretchCamera : MonoBehaviour {

	[SerializeField] AspectRatioFitter _guiAspectFitter;
	[SerializeField] GameObject _hoverTop;
	void Start () {
		
	}

	private void Awake()
	{
		float originalRatio = Camera.main.aspect;

		// Limits the shape to between 0.56 (about 9:16) and 1.0 (square).
		float aspect = Mathf.Clamp(Camera.main.aspect, 0.56f	, 1.0f);

		//	SET ASPECT NUMBER FOR CAMERA
		Camera.main.aspect = aspect;

		//	SET ASPECT NUMBER FOR UI
		_guiAspectFitter.aspectRatio = aspect;

		//	SET COMPENSATION FOR ORIGINAL CAMERA
		Matrix4x4 mat = Camera.main.projectionMatrix;
		// Scales vertical projection by 1 - clamped + original; with original 0.5 and clamped 0.56
		// the factor is 0.94.
		mat.m11 *= (1.0f - aspect + originalRatio);
		Camera.main.projectionMatrix = mat;

		// The cover bar is shown only when clamping changed the aspect.
		if (Mathf.Approximately(originalRatio, aspect))
		{
			_hoverTop.SetActive(false);
		}
		else
		{
			_hoverTop.SetActive(true);
		}
	}
}
