/*
 * Holds every ball and launcher skin in one list, applies the saved choices, and handles previews
 * and purchases. Start fills in missing saved ids with the defaults, then ResetCurrentSkins ends
 * any preview and applies the saved launcher and ball. A ball skin is shown by handing a fresh
 * copy to the LauncherDirectionManager, while launcher skins are scene objects that get toggled.
 * Purchases take two steps: CreateSkinPurchaseRequest remembers a skin, then
 * OnSkinPurchaseComplete finishes it or AbortSkinPurchaseRequest forgets it.
 */
using System.Collections;
using System.Collections.Generic;
using UI.Skins;
using UnityEngine;

public class SkinsManager : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awakened instance.
    /// </summary>
    public static SkinsManager Instance;

    [Header("Ball skins")]
    public Skin Default;
    public Skin NflBall;
    public Skin BaseballBall;
    public Skin BasketBall;
    public Skin ChickenBall;
    public Skin DragonBall;
    public Skin FootballBall;
    public Skin DonutBall;
    public Skin KimBall;
    public Skin MinecraftBall;
    public Skin CaptainAmericaBall;
    public Skin ThorBall;
    public Skin TrumpBall;
    public Skin HaroldBall;
    public Skin UnicornBall;

    [Header("Launcher skins")]
    public Skin DefaultLauncher;

    public Skin NflLauncher;
    public Skin BaseballLauncher;
    public Skin BasketLauncher;
    public Skin SandersLauncher;
    public Skin SonGokuLauncher;
    public Skin FootballLauncher;
    public Skin HomerLauncher;
    public Skin KimLauncher;
    public Skin MinecraftLauncher;
    public Skin CaptainAmericaLauncher;
    public Skin ThorLauncher;
    public Skin TrumpLauncher;
    public Skin HaroldLauncher;
    public Skin UnicornLauncher;

    private List<Skin> _skins;

    private Skin _currentBallSkin;
    private Skin _currentLauncherSkin;
    private Skin _currentPreviewBall;
    private Skin _pendingPurchaseSkin;
    private bool _isPreviewing;

    private void Awake()
    {
        Instance = this;

        // This order sets the indexes used by GetSkinForIndex, so inserting or reordering entries
        // changes which skin each index returns.
        _skins = new List<Skin>();
        _skins.Add(Default);
        _skins.Add(BaseballBall);
        _skins.Add(NflBall);
        _skins.Add(BasketBall);
        _skins.Add(FootballBall);
        _skins.Add(ChickenBall);
        _skins.Add(CaptainAmericaBall);
        _skins.Add(TrumpBall);
        _skins.Add(ThorBall);
        _skins.Add(HaroldBall);
        _skins.Add(DragonBall);
        _skins.Add(UnicornBall);
        _skins.Add(DonutBall);
        _skins.Add(MinecraftBall);
        _skins.Add(KimBall);
        _skins.Add(DefaultLauncher);
        _skins.Add(BaseballLauncher);
        _skins.Add(SandersLauncher);
        _skins.Add(HomerLauncher);
        _skins.Add(MinecraftLauncher);
        _skins.Add(SonGokuLauncher);
        _skins.Add(FootballLauncher);
        _skins.Add(CaptainAmericaLauncher);
        _skins.Add(NflLauncher);
        _skins.Add(TrumpLauncher);
        _skins.Add(ThorLauncher);
        _skins.Add(BasketLauncher);
        _skins.Add(UnicornLauncher);
        _skins.Add(KimLauncher);
        _skins.Add(HaroldLauncher);
    }

    void Start()
    {
        // Defaults must be filled before ResetCurrentSkins, because SetSkin matches ids exactly.
        if (Data.PlayerProgress.Instance.GetPlayerData().CurrentBallSkin == null)
        {
            Data.PlayerProgress.Instance.GetPlayerData().CurrentBallSkin = "Ball.Default";
        }

        if (Data.PlayerProgress.Instance.GetPlayerData().CurrentLauncherSkin == null)
        {
            Data.PlayerProgress.Instance.GetPlayerData().CurrentLauncherSkin = "Launcher.Default";
        }

        ResetCurrentSkins();
    }

    public void ResetCurrentSkins()
    {
        _isPreviewing = false;
        // Stops the preview coroutine along with any other coroutine on this behaviour.
        StopAllCoroutines();
        // The launcher goes first. Its SetSkin call re-sends the current ball, and the ball call
        // that follows replaces it with the saved one.
        SetSkin(Data.PlayerProgress.Instance.GetPlayerData().CurrentLauncherSkin, Skin.SkinType.Launcher);
    SetSkin(Data.PlayerProgress.Instance.GetPlayerData().CurrentBallSkin, Skin.SkinType.Ball);
}

/// <summary>
/// Skips null entries and other types. For a ball, the match becomes both the current and the
/// preview ball, is saved and sent as a new instance, and the method returns. For a launcher, the
/// match is activated and saved while every other launcher is hidden, and the current ball is then
/// re-sent. An unmatched launcher id hides every launcher, while an unmatched ball id only re-sends
/// the current ball.
/// </summary>
private void SetSkin(string skinId, Skin.SkinType skinType)
    {
        foreach (Skin skin in _skins)
        {
            if (skin == null)
            {
                continue;
            }

            if (skin.Type != skinType)
            {
                continue;
            }

            if (skin.Id == skinId)
            {
                if (skinType == Skin.SkinType.Ball)
                {
                    _currentBallSkin = skin;
                    _currentPreviewBall = skin;
                    Data.PlayerProgress.Instance.GetPlayerData().CurrentBallSkin = skin.Id;
                    FindObjectOfType<LauncherDirectionManager>().UpdateBallSkin(Instantiate(skin.gameObject));
                    return;
                }
                else
                {
                    skin.gameObject.SetActive(true);
                    Data.PlayerProgress.Instance.GetPlayerData().CurrentLauncherSkin = skin.Id;
                    _currentLauncherSkin = skin;
                }
            }
            else
            {
                if (skinType == Skin.SkinType.Launcher)
                {
                    skin.gameObject.SetActive(false);
                }
            }
        }

        if (_currentBallSkin != null)
        {
            FindObjectOfType<LauncherDirectionManager>().UpdateBallSkin(Instantiate(_currentBallSkin.gameObject));
        }
    }

    public void SelectSkin(Skin skin)
    {
        SetSkin(skin.Id, skin.Type);
    }

    /// <summary>
    /// Only the first preview starts the perfect-animation coroutine. A ball preview sets only the
    /// preview ball; a launcher preview shows just the matching launcher and re-sends the preview
    /// ball. Player data is not changed, and ResetCurrentSkins restores the saved skins.
    /// </summary>
    public void SetSkinForPreview(Skin skin)
    {
        if (!_isPreviewing)
        {
            _isPreviewing = true;
            StartCoroutine(PerfectPreviewCoroutine());
        }

        if (skin.Type == Skin.SkinType.Ball)
        {
            _currentPreviewBall = skin;
            FindObjectOfType<LauncherDirectionManager>().UpdateBallSkin(Instantiate(skin.gameObject), true);
        }
        else
        {
            foreach (Skin skinInList in _skins)
            {
                if (skinInList.Type == Skin.SkinType.Ball)
                {
                    continue;
                }
                skinInList.gameObject.SetActive(skinInList.Id == skin.Id);
            }
            FindObjectOfType<LauncherDirectionManager>().UpdateBallSkin(Instantiate(_currentPreviewBall.gameObject), true);
        }
    }

    /// <summary>
    /// Plays the perfect animation every 5 seconds while previewing. The check after each wait
    /// skips it if the preview ended during the wait.
    /// </summary>
    IEnumerator PerfectPreviewCoroutine()
    {
        while (_isPreviewing)
        {
            yield return new WaitForSeconds(5);
            if (_isPreviewing)
            {
                FindObjectOfType<LauncherDirectionManager>().PlayPerfectAnimation();
            }
        }
    }

    public List<Skin> GetSkinsListForType(Skin.SkinType type)
    {
        List<Skin> resList = new List<Skin>();
        foreach (Skin skin in _skins)
        {
            if (skin.Type == type)
            {
                resList.Add(skin);
            }
        }

        return resList;
    }

    public Skin GetCurrentBallSkin()
    {
        return _currentBallSkin;
    }

    public Skin GetCurrentLauncherSkin()
    {
        return _currentLauncherSkin;
    }

    /// <summary>
    /// Indexes follow the Awake order, with balls at 0–14 and launchers at 15–29. An index out of
    /// range throws.
    /// </summary>
    public Skin GetSkinForIndex(int index)
    {
        return _skins[index];
    }

    public void CreateSkinPurchaseRequest(Skin skin)
    {
        _pendingPurchaseSkin = skin;
    }

    /// <summary>
    /// With no pending request it only logs an error. Otherwise it marks the skin's achievement,
    /// stores its id as the current choice, saves, and refreshes every SkinsList. It does not call
    /// SetSkin, so the skin appears only after ResetCurrentSkins or SelectSkin.
    /// </summary>
    public void OnSkinPurchaseComplete()
    {
        if (_pendingPurchaseSkin == null)
        {
            Debug.LogError("Finishing purchase for an undefined skin!");
            return;
        }

        Data.AchievementsManager.Instance.GetAchievementForSkin(_pendingPurchaseSkin).MarkAsComplete();
        if (_pendingPurchaseSkin.Type == Skin.SkinType.Ball)
        {
            Data.PlayerProgress.Instance.GetPlayerData().CurrentBallSkin = _pendingPurchaseSkin.Id;
        }
        else
        {
            Data.PlayerProgress.Instance.GetPlayerData().CurrentLauncherSkin = _pendingPurchaseSkin.Id;
        }
        GameManager.Instance.SaveProgress();

        SkinsList[] lists = FindObjectsOfType<SkinsList>();
        foreach (SkinsList list in lists)
        {
            list.RefreshList(_pendingPurchaseSkin.Type);
        }

        _pendingPurchaseSkin = null;
    }

    public void AbortSkinPurchaseRequest()
    {
        _pendingPurchaseSkin = null;
    }

    /// <summary>
    /// True if any non-null skin reports IsNew.
    /// </summary>
    public bool HasNewSkin()
    {
        for (int i = 0; i < _skins.Count; i++)
        {
            if (_skins[i] == null)
            {
                continue;
            }

            if (_skins[i].IsNew())
            {
                return true;
            }
        }

        return false;
    }
}
