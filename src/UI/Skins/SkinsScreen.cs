/*
 * Opens and closes the skins screen as a popup. Open registers the popup, moves the camera for the
 * menu, fades the in-game UI out over 0.3 s and rebuilds both lists. Closing resets the current
 * skins, restores the camera and UI, checks for new skins, then dismisses the popup.
 */
using UnityEngine;

namespace UI.Skins
{
    public class SkinsScreen : MonoBehaviour
    {
        [SerializeField] private SkinsList _ballsList;
        [SerializeField] private SkinsList _launchersList;
        [SerializeField] private InGameUi _inGameUi;
        [SerializeField] private CameraManager _cameraManager;

        public void Open()
        {
            PopupManager.Instance.PopupShown();
            gameObject.SetActive(true);
            _cameraManager.MoveForSkinMenuDisplay();
            _inGameUi.FadeOut(0.3f);
            _ballsList.RefreshList(Skin.SkinType.Ball);
            _launchersList.RefreshList(Skin.SkinType.Launcher);
        }

        public void OnCloseButtonTriggered()
        {
            SkinsManager.Instance.ResetCurrentSkins();
            _cameraManager.ResetCameraPosition();
            _inGameUi.FadeIn(0.3f);
            _inGameUi.CheckIfNewSkinsAreAvailable();
            PopupManager.Instance.PopupDismissed();
            gameObject.SetActive(false);
        }
    }
}
