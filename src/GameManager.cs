/*
 * Coordinates one play session. Awake builds the shared storage, progress, popup and achievement
 * objects and registers for purchase callbacks, and Start shows startup popups and opens a short
 * cooldown. A touch then launches the ball and moves the state from Inactive to Started, and other
 * components report score and events through the static Instance during the run. GameFinished
 * moves the state to Finished, sends analytics, pays money, advances the distance goal, saves and
 * shows the game over screen.
 */
using System.Collections;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using EmptyGame.Misc;
using Lean.Touch;
using UnityEngine.UI;
using Data;
using Data.Achievements;
using Gameplay.World;
using Misc;
using DG.Tweening;
using Gameplay;
using UnityEngine.Purchasing;

public class GameManager : MonoBehaviour, IPurchaseDelegate {

    public enum GameState {
        Inactive,
        Started,
        Finished
    }

    /// <summary>
    /// Assigned in Awake to the most recently awakened manager; other components in this code call
    /// through it.
    /// </summary>
    public static GameManager Instance;
    private const string NoAdsProductId = "com.example.ballsjourney.iap.noads";

    #region UnityInspector
    [Header("Visuals")]
    [SerializeField]
    private InGameUi _inGameUi;
    [SerializeField]
    private GameOverUi _gameOverUi;
    [SerializeField]
    private IdleRewardController _idleRewardController;
    [SerializeField]
    private GameObject _newBestDisplay;
    [SerializeField]
    private DistanceGoalManager _goalManager; 
    [SerializeField]
    private GameObject _debugFloor;
    [SerializeField]
    private GameObject _purchaseButtonsGroup;
    [SerializeField]
    private Button _fastForwardButton;
    [SerializeField]
    private Animator _perfectText;
    [SerializeField]
    private SkinsDiscoverPopupManager _skinsDiscover;
    [SerializeField]
    private GameObject _destroyedObjectBonusParticles;
    [SerializeField]
    private CrossPromotionPlacer _crossPromoManager;
    [SerializeField]
    private NewWorldLockedMessage _newWorldLockedMessage;
    #endregion

    private GameState _state;
    private ScoreManager _scoreManager;
    private bool _ballLaunched;
    private bool _newBestShown;
    private StorageController _storageController;
    private bool _fastForwardButtonDisplayed;
    private AchievementsManager _achievements;
    private bool _started;
    private bool _canStart;
    [HideInInspector]
    public float MoneyBonus = 0.0f;

    /// <summary>
    /// Score at the previous UpdateDistancePlayerStats call, so total distance gains only the
    /// increase since then.
    /// </summary>
    private int _previousScore;

    private void Awake() {
        _debugFloor.SetActive(false);
        Instance = this;
        _storageController = new StorageController();
        new PlayerProgress(_storageController); // "Instantiate" player progress.
        new PopupManager();
        _state = GameState.Inactive;
        _ballLaunched = false;
        _achievements = new AchievementsManager();
        _fastForwardButton.gameObject.SetActive(false);
        VoodooSauce.SetPurchaseDelegate(this);
    }

    private void Start() {
        _scoreManager = new ScoreManager(_inGameUi);
        _started = true;
        VoodooSauce.ShowCrossPromo(null, null);
        MoneyBonus = 0.0f;

        // The skins popup appears only once, on the first start after at least one finished game,
        // and a PlayerPrefs flag records that it was shown.
        if (PlayerProgress.Instance.GetPlayerData().GamesPlayed > 0 &&
           !PlayerPrefs.HasKey("HasSeenSkins")) { 
            _skinsDiscover.Show();
            PlayerPrefs.SetInt("HasSeenSkins", 1); 
        }
        _idleRewardController.CheckAndDisplayIdleReward();
        VoodooSauce.TryToShowAppRater();
     
        // Until this coroutine sets _canStart after 0.5 s, OnFingerDown ignores every touch.
        StartCoroutine(StartupCooldown());
        _inGameUi.CheckIfNewSkinsAreAvailable();
		VoodooSauce.ShowGDPRBanner();
    }

    private IEnumerator StartupCooldown() {
        yield return new WaitForSeconds(0.5f);
        _canStart = true;
    }

    protected virtual void OnEnable()
	{
		LeanTouch.OnFingerDown += OnFingerDown;
        // Skips the idle reward check on the first enable, which Unity runs before Start; later
        // re-enables check again.
        if (_started) {
           _idleRewardController.CheckAndDisplayIdleReward();
        }
	}

	protected virtual void OnDisable()
	{
		LeanTouch.OnFingerDown -= OnFingerDown;
	}

    private void OnFingerDown(Lean.Touch.LeanFinger finger) {
        if (!_canStart) {
            return;
        }
        if (PopupManager.Instance.GetHasPopupDisplayed()) {
            return;
        }

        // Only a touch that did not begin over UI and comes before launch fires the ball. The
        // first such touch also moves the state from Inactive to Started and hides cross
        // promotion, and _ballLaunched then blocks further launches.
        if (!finger.StartedOverGui && !_ballLaunched) {
            if (_state == GameState.Inactive) {
                _state = GameState.Started;
                _crossPromoManager.Hide();
                _crossPromoManager.DeactivateAfter(CrossPromotionPlacer.AnimDuration);
                VoodooSauce.OnGameStarted();
            }
            FindObjectOfType<LauncherDirectionManager>().LaunchBall();
            _ballLaunched = true;
            _inGameUi.DisableUpgrades();
        }
        // The launching touch itself also reaches this check, because _ballLaunched was just set.
        // In this cohort every later touch asks the player to shoot again.
        if (_ballLaunched && VoodooSauce.GetPlayerCohort() == "Multiple shots") {
            PlayerManager player = GameObject.FindObjectOfType<PlayerManager>();
            if (player) {
                player.OnReshooterTriggered();
            }

        }
    }

    /// <summary>
    /// Feeds the same value to the score manager and to the distance goal.
    /// </summary>
    public void UpdatePlayerScore(int playerScore) {
        _scoreManager.SetScore(playerScore);
        _goalManager.UpdateCurrentDistance(playerScore);
    }

    public void UpdateDistancePlayerStats() {
        int score = _scoreManager.GetScore();

        // Adds only the gain since the last call, so scores of 100 and then 250 add 100 and then
        // 150.
        PlayerProgress.Instance.GetPlayerData().TotalDistance += score - _previousScore;

        if (PlayerProgress.Instance.GetPlayerData().BestScore < score) {
            PlayerProgress.Instance.GetPlayerData().BestScore = score;
        }
        // Reaching DistanceToUnlockNewWorld, which is 5000 unless changed, in a single run sets
        // the unlock flag in saved data.
        if (score >= DistanceGoalManager.DistanceToUnlockNewWorld) {
            PlayerProgress.Instance.GetPlayerData().HasUnlockedNewWorld = true;
        }

        SaveProgress();

        _previousScore = score;
    }

    public void ShowNewBest() {
        if (!_newBestShown) {
            _newBestDisplay.SetActive(true);
            _newBestShown = true;
            SoundsManager.Instance.Play(SoundsManager.Instance.PerfectShotSound);
        }
    }

    public void GameFinished() {
        // The guard makes repeat calls, and calls made before the run starts, do nothing.
        if (_state != GameState.Started)
            return;

        // Undoes the 2.5x speed from the fast forward button.
        Time.timeScale = 1.0f;
        _state = GameState.Finished;
        _inGameUi.gameObject.SetActive(false);
        FindObjectOfType<BestScoreManager>().SaveBestScore();

        Dictionary<string, object> analyticsEvent = new Dictionary<string, object>();

        int skinsUnlocked = 0;
        // Dictionary.Add throws on a repeated key, so achievement ids must differ across both
        // lists. The count of completed achievements is sent as SkinsUnlocked.
        foreach (AchievementBase achievement in AchievementsManager.Instance.GetBallsAchievements()) {
            analyticsEvent.Add(achievement.GetId(), achievement.GetProgress());
            skinsUnlocked += achievement.IsComplete() ? 1 : 0;
        }

        foreach(AchievementBase achievement in AchievementsManager.Instance.GetCanonAchievements()) {
            analyticsEvent.Add(achievement.GetId(), achievement.GetProgress());
            skinsUnlocked += achievement.IsComplete() ? 1 : 0;
        }

        analyticsEvent.Add("SkinsUnlocked", skinsUnlocked);

        VoodooSauce.OnGameFinished(true, _scoreManager.GetScore(), analyticsEvent);

        // The payout is score times 0.3 times the world reward factor plus MoneyBonus, made
        // non-negative; a score of 1000 with factor 1 and no bonus pays 300.
        float moneyIncrement = Mathf.Abs(_scoreManager.GetScore() * 0.3f * FindObjectOfType<PlanetManager>().GetRewardFactor() + MoneyBonus);
        Upgrades.Instance.IncrementMoney(moneyIncrement);

        PlayerProgress.Instance.GetPlayerData().GamesPlayed++;
        // IncrementGoalStep saves on its own, and the following SaveProgress saves again with the
        // updated game count.
        if (_goalManager.HasFulfilledGoal()) {
            _goalManager.IncrementGoalStep();
        }
        SaveProgress();

        // The game over screen opens after a 0.4 s delay, using the score and payout computed
        // here.
        DOTween.Sequence().AppendInterval(0.4f).AppendCallback(() => {
            _gameOverUi.Show(_scoreManager.GetScore(), moneyIncrement);
        });

        VoodooSauce.ShowGDPRBanner();
    }

    public void RestartGame() {
		SceneManager.LoadScene("Game");
    }

    public GameState GetCurrentState() {
        return _state;
    }

    /// <summary>
    /// Every save also re-checks achievements, so progress written just before can unlock them.
    /// </summary>
    public void SaveProgress() {
        _storageController.SavePlayerData();
        _achievements.CheckAchievements();
    }

    #region ButtonCallbacks

    public void ShowFastForwardButton() {
        // The flag stops later calls from showing the button again after it was pressed and
        // hidden.
        if (!_fastForwardButtonDisplayed) {
            _fastForwardButton.gameObject.SetActive(true);
        }
        _fastForwardButtonDisplayed = true;
    }

    public void OnFastForwardButtonTriggered() {
        SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
        // The game stays sped up until GameFinished restores normal time.
        Time.timeScale = 2.5f;
        _fastForwardButton.gameObject.SetActive(false);
    }

    public void ShowPerfectText() {
        _perfectText.enabled = true;
    }

    public void ShowDestroyedObjectParticles() {
        Instantiate(_destroyedObjectBonusParticles, _inGameUi.transform.position, Quaternion.identity, _inGameUi.transform);
    }

    public void OnSwitchWorldButtonTriggered() {
        SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
        if (PlayerProgress.Instance.GetPlayerData().HasUnlockedNewWorld) {
            // Toggles between worlds 0 and 1.
            ThemeManager.Instance.SwitchWorld((PlayerProgress.Instance.GetPlayerData().CurrentWorld + 1) % 2);
            _inGameUi.UpdateButtons();
        } else {
            _newWorldLockedMessage.Show();
        }
    }

    public void HidePurchaseButtons() {
        _purchaseButtonsGroup.SetActive(false);
    }

    public void OnPurchaseButtonTriggered() {
        SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
        PurchasePopupPreloader.Instance.Show();
        VoodooSauce.Purchase(NoAdsProductId);
    }

    public void OnRestorePurchaseButtonTriggered() {
        SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
        VoodooSauce.RestorePurchases();
    }
    #endregion
    #region VisualCallbacks
    public void OnGDPRButton() {
        VoodooSauce.ShowGDPRSettings(null);
    }
    #endregion
    #region PurchaseCallbacks
    public void OnInitializeSuccess() {
        Debug.Log("Purchasing initialised");
    }

    public void OnInitializeFailure(InitializationFailureReason reason) {
        Debug.Log("Purchasing initialisation failed: " + reason);
    }

    public void OnPurchaseComplete(string productId) {
        PurchasePopupPreloader.Instance.Hide();
        // Any product other than the no-ads one is treated as a skin purchase.
        if (productId == NoAdsProductId) {
            HidePurchaseButtons();
        } else {
            SkinsManager.Instance.OnSkinPurchaseComplete();
        }
    }

    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason) {
        // A failure aborts the pending skin request whatever the product was.
        PurchasePopupPreloader.Instance.Hide();
        SkinsManager.Instance.AbortSkinPurchaseRequest();
        Debug.Log("Purchase of " + productId + " failed: " + reason);
    }
    #endregion
}
