/*
 * On Awake, spawns the keyboard prefab as a sibling of this object, gives it this loader's valid
 * password and places it at local position (0, 15, -5).
 */
using UnityEngine;

namespace Game.Components
{
    public class KeyboardLoader : MonoBehaviour
    {
        public GameObject prefab;
        public string validPassword;

        private void Awake()
        {
            var keyboard = Instantiate(prefab, transform.parent);
            keyboard.GetComponent<KeyboardController>().validPassword = validPassword;
            keyboard.transform.localPosition = new Vector3(0f, 15f, -5f);
        }
    }
}
