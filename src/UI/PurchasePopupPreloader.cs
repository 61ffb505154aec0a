/*
 * Loading overlay with a spinning icon, reached through the static Instance set in Awake; Show and
 * Hide toggle it and set PopupManager's open-popup flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class PurchasePopupPreloader : MonoBehaviour
    {
        public static PurchasePopupPreloader Instance;

        [SerializeField] private Image _loadingIcon;
        
        private void Awake()
        {
            Instance = this;
            
            // Hidden right after registering. Awake runs only when the object first becomes
            // active, so Instance is set only if it starts active in the scene.
            gameObject.SetActive(false);
        }
        
        void Update ()
        {
            // Spins clockwise at 140 degrees per second whatever the frame rate; Update runs only
            // while the overlay is visible.
            _loadingIcon.transform.Rotate(0f, 0f, -140f * Time.deltaTime);
        }
        
        public void Show()
        {
            PopupManager.Instance.PopupShown();
            
            gameObject.SetActive(true);
        }
        
        public void Hide()
        {
            PopupManager.Instance.PopupDismissed();
            
            gameObject.SetActive(false);
        }
    }
}
