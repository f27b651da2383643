/*
 * At startup it initialises DOTween, creates every prefab listed in elements under the parent
 * named by its slash-separated path, and then triggers LoadingCompleteEvent through EventsManager.
 * GetContainer resolves each path segment by name and builds any missing ones.
 */
using System.Collections.Generic;
using Game.Managers;
using UnityEngine;
using DG.Tweening;
namespace Game
{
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
				// An empty path leaves parent null, so the instance is created at the scene root.
				if(elements[i].path.Length > 0)
				{
					parent = GetContainer(elements[i].path);
				}
				GameObject instance = Instantiate(elements[i].prefab, parent, false);
                // Removes the "(Clone)" suffix Unity adds to instantiated names, so
                // "Player(Clone)" becomes "Player".
                instance.name = instance.name.Substring(0, instance.name.Length - "(Clone)".Length);
			}
            // Fires only after every element exists, so listeners can find the created objects.
            EventsManager.Instance.TriggerEvent(new LoadingCompleteEvent());
		}
		
		private Transform GetContainer(string path)
		{
			string[] segments = path.Split('/');

			Transform previousElement = null;
			for(int i = 0; i < segments.Length; i ++)
			{
				// GameObject.Find searches the whole scene rather than under previousElement, so
				// an active object with the same name anywhere is reused as that segment.
				GameObject segment = GameObject.Find(segments[i]);
				if(segment == null)
				{
					// A missing segment is created under the previous one. For "UI/Popups" with
					// neither object present, "UI" is made at the root and "Popups" under it.
					segment = new GameObject(segments[i]);
					if(previousElement != null)
					{
						segment.transform.SetParent(previousElement);
					}
				}
				previousElement = segment.transform;
            }
			return previousElement;
		}
    }
}
