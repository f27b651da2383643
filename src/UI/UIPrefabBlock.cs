/*
 * On Awake, puts an instance of the prefab under this object's parent and destroys itself.
 */
using UnityEngine;

namespace Game.UI {
  public class UIPrefabBlock : MonoBehaviour {

    public GameObject prefab;

		private void Awake() {
			Instantiate(prefab, gameObject.transform.parent, false);
			Destroy(gameObject);
		}
	}

}
