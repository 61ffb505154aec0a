/*
 * Describes a ball or launcher skin and tracks in PlayerPrefs, under the key Id + ".isNew",
 * whether it is new. The stored value is cached after the first read.
 */
using UnityEngine;

public class Skin : MonoBehaviour
{
    public enum SkinType
    {
        Ball,
        Launcher
    }

    public Sprite SkinBadge;
    public Sprite SkinBadgeLocked;
    public SkinType Type;
    public string Id;

    private bool _hasCheckedIsNew = false;
    private bool _isNew;

    public bool IsNew()
    {
        if (!_hasCheckedIsNew)
        {
            _isNew = PlayerPrefs.GetInt(Id + ".isNew", 0) == 1;
            _hasCheckedIsNew = true;
        }
        return _isNew;
    }

    public void MarkAsNew()
    {
        // Reads the cache without loading it first; if IsNew has not run yet, the flag is written
        // anyway.
        if (_isNew)
        {
            return;
        }
        _isNew = true;
        PlayerPrefs.SetInt(Id + ".isNew", 1);
        
    }

    public void MarkAsSeen()
    {
        // Goes through IsNew so the stored flag is loaded before the check.
        if (!IsNew())
        {
            return;
        }
        _isNew = false;
        PlayerPrefs.SetInt(Id + ".isNew", 0);
    }
}
