/*
 * Base class for screens: on Awake each screen announces itself with RegisterScreenEvent, and Show
 * and Hide only toggle its active state. Overriding Awake requires calling base.Awake, or the
 * screen is never registered.
 */
using System;
using UnityEngine;
using Game.Managers;

namespace Game.UI
{
	public class UIScreen : MonoBehaviour 
	{
		public enum Type { Menu, Game, Loading, Hog, }
		
		public UIScreen.Type type;

		public virtual void Awake()
		{
			EventsManager.Instance.TriggerEvent(new RegisterScreenEvent() { screen = this });
		}

		public UIScreen.Type GetScreenType()
		{
			return type;
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public virtual void OnEnable()
		{

		}

		public virtual void Update()
		{

		}
	}
}
