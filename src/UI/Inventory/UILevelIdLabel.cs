/*
 * Label that refills on each enable with the localized LevelID format string filled with the
 * current level's id. For example, a format of "Level {0}" with id 7 gives "Level 7".
 */
using TMPro;
using UnityEngine;

namespace Game.UI.Inventory
{
    public class UILevelIdLabel : MonoBehaviour
    {
        private static string _translationKey = "LevelID";

        private TextMeshProUGUI _textComponent;

        private void Awake()
        {
            _textComponent = GetComponent<TextMeshProUGUI>();
        }

        private void OnEnable()
        {
            UpdateLabel();
        }

        private void UpdateLabel()
        {
            _textComponent.text = string.Format(Managers.LanguageManager.Instance.GetValue(_translationKey), Managers.GameManager.Instance.GetCurrentLevelController().GetLevelData().id);
        }
    }
}
