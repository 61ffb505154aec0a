using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Shown while a rewarded video loads; tells the player when no video is available.
    /// </summary>
    public class AdLoadingMessage : MonoBehaviour
    {
        [SerializeField]
        private Text _messageText;
        [SerializeField]
        private string _noAdsMessage = "No video available";

        private string _loadingMessage;

        private void Awake()
        {
            _loadingMessage = _messageText.text;
        }

        private void OnEnable()
        {
            _messageText.text = _loadingMessage;
        }

        public void ShowNoAdsAvailableMessage()
        {
            _messageText.text = _noAdsMessage;
        }

        public void OnOkButtonTriggered()
        {
            gameObject.SetActive(false);
        }
    }
}
