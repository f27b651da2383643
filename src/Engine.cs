using System.Collections.Generic;
using Game.Managers;
using UnityEngine;
using DG.Tweening;
namespace Game
{
	/// <summary>
	/// Builds the scene from a list of prefabs on wake, then announces that loading is done.
	/// </summary>
	public class Engine : MonoBehaviour
	{
		[System.Serializable]
        public struct Element
		{
			public string path;
			public GameObject prefab;
		}
		public List<Element> elements;

		void Awake()
		{
            // DOTween is initialised before any prefab is spawned, since spawned objects may start
            // tweens.
            DOTween.Init();
            Perform();
		}
		private void Cleanup()
		{
            
		}
		private void Perform()
		{
			for(int i = 0; i < elements.Count; i++)
			{
				Transform parent = null;
				// An empty path spawns the prefab at the scene root.
				if(elements[i].path.Length > 0)
				{
					parent = GetContainer(elements[i].path);
				}
				GameObject obj = Instantiate(elements[i].prefab, parent, false);
                // Strips the "(Clone)" suffix Unity adds, so the object keeps the prefab's name
                // for later lookups by name.
                obj.name = obj.name.Substring(0, obj.name.Length - "(Clone)".Length);
			}
            // Fired only after every element is created.
            EventsManager.Instance.TriggerEvent(new LoadingCompleteEvent());
		}
		
		private Transform GetContainer(string path)
		{
			string[] splited = path.Split('/');

			Transform previousElement = null;
			for(int i = 0; i < splited.Length; i ++)
			{
				// Finds each segment by name anywhere in the scene, not only under the previous
				// segment; an existing object is never reparented.
				GameObject obj = GameObject.Find(splited[i]);
				if(obj == null)
				{
					obj = new GameObject(splited[i]);
					if(previousElement != null)
					{
						obj.transform.SetParent(previousElement);
					}
				}
				previousElement = obj.transform;
            }
			return previousElement;
		}
    }
}
