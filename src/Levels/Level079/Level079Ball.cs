/*
 * Cycles a ball through colors on each click, starting at colors[0] and wrapping after the last.
 * GetColorID returns the current index.
 */
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level079
{
	public class Level079Ball : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
	{
		public Color[] colors;
		private int _currentColor;
		private SpriteRenderer _renderer2d;

		void Awake()
		{
			_renderer2d = GetComponent<SpriteRenderer>();
			_renderer2d.color = colors[_currentColor];
		}

		void UnityEngine.EventSystems.IPointerClickHandler.OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
		{
			AudioManager.Instance.PlaySound("Ball");
			
			// With three colors the index runs 0,1,2,0.
			_currentColor = (int)Mathf.Repeat(_currentColor + 1, colors.Length);
			_renderer2d.color = colors[_currentColor];
		}

		public int GetColorID()
		{
			return _currentColor;
		}
	}
}
