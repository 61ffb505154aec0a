/*
 * Popup that tells the player the distance needed to unlock a new world. Show and
 * OnOkButtonTriggered toggle it and keep the shared PopupManager flag in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewWorldLockedMessage : MonoBehaviour
{
    [SerializeField]
    private Text _newWorldText;

    private bool _shown;
    
    private void Awake()
    {
        _newWorldText.text = "REACH " + DistanceGoalManager.DistanceToUnlockNewWorld + "ft TO UNLOCK";
        
        // Show activates the object, which can run Awake for the first time with _shown already
        // true, so it must not hide itself then.
        if (_shown) return;
        
        gameObject.SetActive(false);
    }

    public void Show()
    {
        _shown = true;
        UI.PopupManager.Instance.PopupShown();

        gameObject.SetActive(true);
    }
    
    public void OnOkButtonTriggered()
    {
        _shown = false;
        UI.PopupManager.Instance.PopupDismissed();

        gameObject.SetActive(false);
    }
}
