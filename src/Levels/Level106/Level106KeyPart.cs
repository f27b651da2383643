/*
 * On release, snaps the dragged part to the nearest quarter turn (index 0 to 3); a new press kills
 * any snap tween still running.
 */
using UnityEngine;
using DG.Tweening;
using Game.Behaviours;

namespace Game.Levels.Level106 {

public class Level106KeyPart: RotateBehaviour
{
	
	private int _rotation;
	
	public override void OnPointerDownEvent()
	{
		base.OnPointerDownEvent();
		DOTween.Kill(_transform, false);
	}
	
	public override void OnPointerUpEvent()
	{
		base.OnPointerUpEvent();
		
		// E.g. an angle of 350 gives round(3.89) = 4, which wraps to 0.
		_rotation = (int)Mathf.Repeat(Mathf.Round(GetNormalizedAngle() / 90f), 4f);
		
		float angle = _rotation * 90f;

		_transform.DOLocalRotate(new Vector3(0f, 0f, angle), 0.2f);
	}
	
	public int Rotation()
	{
		return _rotation;
	}
	
}

}
