/*
 * While the controller is enabled, a click punches the handle down and back over 0.3 s and
 * disables the controller. At 0.15 s it reports itself to the controller once, and when the punch
 * ends it enables the controller again.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level074
{
	public class Level074Handle : CacheBehaviour, IPointerClickHandler
	{
		public Level074Controller controller;
		private bool activated;

		private Tween punchTween;

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			if (controller.enabled)
			{
				AudioManager.Instance.PlaySound("Bell");

				controller.enabled = false;
				// Reset for each punch so that OnUpdate calls Enter only once.
				activated = false;
				punchTween = _transform.DOPunchPosition(new Vector3(0f, -.5f, 0f), 0.3f)
					.OnComplete(() =>
					{
						controller.enabled = true;
					})
					.OnUpdate(() =>
					{
						if (punchTween.Elapsed(true) >= 0.15f && !activated)
						{
							activated = true;
							controller.Enter(gameObject);
						}
					});
			}
		}
	}
}
