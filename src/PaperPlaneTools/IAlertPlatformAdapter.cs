/*
 * Contract for a platform alert backend: show or dismiss an alert, register a dismiss action, and
 * receive named events.
 */
using UnityEngine;

namespace PaperPlaneTools
{
    public interface IAlertPlatformAdapter
    {
        void SetOnDismiss(System.Action action);
        void Show(Alert alert);
        void Dismiss();
        void HandleEvent(string name, string value);
    }
}
