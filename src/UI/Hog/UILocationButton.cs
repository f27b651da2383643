/*
 * A location button. Initialize looks up this location's data, and also the previous location's
 * data when a requirement is set. From then on, each enable unlocks the button if there is no
 * requirement or the previous location has at least three stars. An unlocked button shows its
 * score, the star-score value and the star fill; a locked one is dimmed and shows only its message
 * label. A click loads the location only while unlocked.
 */
using Game.Data;
using Game.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI.Hog
{
    public class UILocationButton : MonoBehaviour, IPointerClickHandler
    {
        public Sprite backgroundSprite;
        public Image backgroundImageView;
        public Image starsView;
        public Image starsBackgroundView;
        public TextMeshProUGUI pointsLabel;
        public TextMeshProUGUI messageLabel;

        private HOGLocationData _locationData;
        private HOGLocationData _previousLocationData;

        private bool _hasRequirement;
        private bool _canPlay;
        /// <summary>
        /// OnEnable does nothing until Initialize has run, so the labels and _canPlay keep their
        /// defaults until the next enable after it.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Number of stars the previous location needs before this one unlocks.
        /// </summary>
        private readonly int STARS_REQUIRED = 3;

        public void Initialize(HOGLocationData.LocationType locationType, bool hasRequirement, HOGLocationData.LocationType previousLocationType, Sprite backgroundSprite)
        {
            _locationData = HOGManager.Instance.GetDataByType(locationType);

            _hasRequirement = hasRequirement;
            if (_hasRequirement)
            {
                _previousLocationData = HOGManager.Instance.GetDataByType(previousLocationType);
            }

            // Applies the sprite passed in, not the field with the same name.
            this.backgroundImageView.sprite = backgroundSprite;

            _initialized = true;
        }

        private void OnEnable()
        {
            if (!_initialized)
            {
                return;
            }

            if (!_hasRequirement || HOGManager.Instance.GetStarsCount(_previousLocationData.score) >= STARS_REQUIRED)
            {
                backgroundImageView.color = Color.white;

                starsView.gameObject.SetActive(true);
                starsBackgroundView.gameObject.SetActive(true);
                pointsLabel.gameObject.SetActive(true);
                messageLabel.gameObject.SetActive(false);

                var starPointsRequired = HOGManager.Instance.GetStarScore(_locationData.score);
                // A star score of 0 shows the localized collected text; otherwise the label reads
                // score over star score, e.g. "120/200".
                if (starPointsRequired == 0)
                {
                    pointsLabel.text = LanguageManager.Instance.GetValue("DialogHogLocationsCollected");
                }
                else
                {
                    pointsLabel.text = string.Format("{0}/{1}", _locationData.score, starPointsRequired);
                }
                starsView.fillAmount = HOGManager.Instance.CalculateStarsFill(_locationData.score);

                _canPlay = true;
            }
            else
            {
                // A locked button is dimmed to 30 percent grey at full alpha.
                backgroundImageView.color = new Color(0.3f, 0.3f, 0.3f, 1f);

                starsView.gameObject.SetActive(false);
                starsBackgroundView.gameObject.SetActive(false);
                pointsLabel.gameObject.SetActive(false);
                messageLabel.gameObject.SetActive(true);

                _canPlay = false;
            }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (_canPlay)
            {
                HOGManager.Instance.LoadLocation(_locationData.type);
            }
        }
    }
}
