using UI.Skins;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Tells the player that skins exist: one button opens the skins screen, one closes.
    /// </summary>
    public class SkinsDiscoverPopupManager : MonoBehaviour
    {
        [SerializeField]
        private SkinsScreen _skinsScreen;

        public void Show()
        {
            PopupManager.Instance.PopupShown();
            gameObject.SetActive(true);
        }

        public void OnOpenSkinsButtonTriggered()
        {
            OnCloseButtonTriggered();
            _skinsScreen.Open();
        }

        public void OnCloseButtonTriggered()
        {
            PopupManager.Instance.PopupDismissed();
            gameObject.SetActive(false);
        }
    }
}
