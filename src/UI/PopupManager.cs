/*
 * Shared flag for whether a popup is open: popups call PopupShown and PopupDismissed, and other
 * code asks GetHasPopupDisplayed. One bool, so overlapping popups aren't counted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class PopupManager
    {
        public static PopupManager Instance;

        private bool _hasPopupDisplayed;

        public PopupManager()
        {
            // Each new instance replaces Instance, so one must be constructed before any popup
            // uses it.
            Instance = this;
        }

        public void PopupShown()
        {
            _hasPopupDisplayed = true;
        }

        public void PopupDismissed()
        {
            _hasPopupDisplayed = false;
        }

        public bool GetHasPopupDisplayed()
        {
            return _hasPopupDisplayed;
        }
    }
}
