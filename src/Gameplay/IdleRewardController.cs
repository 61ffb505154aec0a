/*
 * Pays money for the time the player was away and keeps the saved timestamp current. Update writes
 * the current Unix time into player data every frame and saves every five seconds.
 * CheckAndDisplayIdleReward, called by the game manager, compares the saved time with now, counts
 * a new play day, and shows a popup when the offline upgrade is owned and the reward is large
 * enough. The popup pays the reward once, or twice after a rewarded video, and a failed video
 * starts a short polling wait in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using Data;
using UI;
using EmptyGame.Misc;
using DG.Tweening;
using System;

namespace Gameplay {

    public class IdleRewardController : MonoBehaviour {

        #region Constants
        private const float MaxAdLoadingTime = 5.0f;
        #endregion

        #region UnityInspector
        [SerializeField]
        private GameObject _popup;
        [SerializeField]
        private Text _rewardLabel;
        [SerializeField]
        private ParticleSystem _starParticles;
        [SerializeField]
        private ParticleSystem _coinsParticles;
        [SerializeField]
        private Transform world;
        [SerializeField]
        private AdLoadingMessage _adLoading;
        [SerializeField]
        private Text _doubleButtonText;
        #endregion

        /// <summary>
        /// Set by the last CheckAndDisplayIdleReward call and truncated to a whole number; both
        /// popup buttons pay from it.
        /// </summary>
        private double _reward;
        private bool _isPendingRvLoading;
        private float _loadingStartTime;
        /// <summary>
        /// Limits the day check to once per frame: Update clears the flag, so a later
        /// CheckAndDisplayIdleReward repeats the check.
        /// </summary>
        private bool _checkedForPlayerStats;

        #region UnityMethods
        /// <summary>
        /// Time.time after which Update saves again; because it starts at zero, an early frame
        /// saves.
        /// </summary>
        private float _flushCooldown;
        private ParticleSystem _starParticlesInstance;

        public void CheckAndDisplayIdleReward() {
            double previousTime = PlayerProgress.Instance.GetPlayerData().LatestTimeStamp;
            double currentTime = GetCurrentTime();

            if (!_checkedForPlayerStats) {
                System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                dateTime = dateTime.AddSeconds(previousTime);

                // Converts the saved UTC seconds to a local date. Any different date, earlier or
                // later, adds exactly one play day, so three days away still adds 1.
                if (dateTime.ToLocalTime().Date != System.DateTime.Today) {
                    Debug.Log("Last session was another day!");
                    PlayerProgress.Instance.GetPlayerData().DaysSpentPlaying++;
                    GameManager.Instance.SaveProgress();
                } else {
                    Debug.Log("Last session was today!");
                }
                _checkedForPlayerStats = true;
            }

            // Equal times pass this check and give a zero reward, which hides the popup below.
            if (Upgrades.Instance.GetOfflineEarningsLevel() <= 0 || previousTime > currentTime) { // Same time stamp could happen if no time elapsed :-)
                Debug.Log("No reward for the player.");
                return;
            }
            double timeDifference = currentTime - previousTime;
            Debug.Log("The player was away for " + timeDifference + " seconds.");

            // Seconds away times earnings per second, truncated: 100 s at 0.6 gives 60 and shows
            // the popup, while 100 s at 0.45 gives 45 and hides it.
            _reward = System.Math.Truncate(timeDifference * Upgrades.Instance.GetOfflineEarningsPerSecond());
            Debug.Log("Reward : " + _reward);
            if (_reward > 49) {
               ShowRewardPopup();
            } else {
                _popup.SetActive(false);
            }
        }

        private void Start() {
            // Fills the text's format slots with a line break and twice the reward; the text is
            // formatted once, so it shows double whatever _reward holds at Start.
            _doubleButtonText.text = string.Format(_doubleButtonText.text, "\n", BigNumberFormatter.MinifyNumber(_reward * 2));
        }

        private void Update() {
            // Because the time is written every frame, the next session measures its away time
            // from the last frame played, saved at most about five seconds late.
            PlayerProgress.Instance.GetPlayerData().LatestTimeStamp = GetCurrentTime();

            if (Time.time > _flushCooldown) {
                _flushCooldown = Time.time + 5.0f;
                GameManager.Instance.SaveProgress();
            }

            if (_checkedForPlayerStats) {
                _checkedForPlayerStats = false;
            }

            if (_isPendingRvLoading) {
                // Polls each frame for up to five seconds. A video that becomes ready plays with
                // the same completion handler; otherwise the no-ads message is shown.
                if (Time.time > _loadingStartTime + MaxAdLoadingTime) {
                    _isPendingRvLoading = false;
                    _adLoading.ShowNoAdsAvailableMessage();
                } else if (VoodooSauce.IsRewardedVideoAvailable()) {
                    _isPendingRvLoading = false;
                    _adLoading.gameObject.SetActive(false);
                    VoodooSauce.ShowRewardedVideo(OnRewardedVideoComplete);
                }
            }
        }
        #endregion

        #region PublicMethods
        private int GetCurrentTime() {
			DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			// Whole seconds since the Unix epoch in UTC; the cast drops the fraction.
			return (int)(DateTime.UtcNow - epoch).TotalSeconds;
        }
        #endregion

        #region PrivateMethods
        private void ShowRewardPopup() {
            _rewardLabel.text = BigNumberFormatter.MinifyNumber(_reward);
            _popup.gameObject.SetActive(true);
            // Kept so that GivePlayerReward can hide the star effect when the reward is paid.
            _starParticlesInstance = Instantiate(_starParticles, GetCameraCenter(), _starParticles.transform.rotation, world );
        }

        #region ButtonCallbacks
        public void OnCollectButtonTriggered() {
            if (PopupManager.Instance.GetHasPopupDisplayed()) {
                return;
            }
            SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
            GivePlayerReward(_reward);

            // The interstitial follows the collect payout after 0.2 s, with an empty completion
            // handler.
            DOTween.Sequence().AppendInterval(0.2f).AppendCallback(() => { VoodooSauce.ShowInterstitial(EmptyMethod); });
        }

        private void EmptyMethod() {

        }

        public void OnRewardVideoButtonTriggered() {
            if (PopupManager.Instance.GetHasPopupDisplayed()) {
                return;
            }
            VoodooSauce.ShowRewardedVideo(OnRewardedVideoComplete);
        }

        /// <summary>
        /// A failed video starts the loading wait only when no video is ready.
        /// </summary>
        private void OnRewardedVideoComplete(bool success) {
            if (success) {
                GivePlayerReward(_reward * 2);
            } else {
                if (!VoodooSauce.IsRewardedVideoAvailable()) {
                    ShowRewardedVideoLoading();
                }
                
            }
        }
        #endregion

        private Vector3 GetCameraCenter() {
            Bounds cameraBounds = Misc.CameraUtils.GetCameraBounds();
            return new Vector3(cameraBounds.center.x, cameraBounds.center.y, 0);
        }

        private void GivePlayerReward(double reward) {
            Upgrades.Instance.IncrementMoney(reward);
            GameManager.Instance.SaveProgress();
            FindObjectOfType<InGameUi>().UpdateButtons();
            _popup.gameObject.SetActive(false);
            _starParticlesInstance.gameObject.SetActive(false);
            Instantiate(_coinsParticles, GetCameraCenter(), _coinsParticles.transform.rotation, world);
        }

        private void ShowRewardedVideoLoading() {
            _adLoading.gameObject.SetActive(true);
            _isPendingRvLoading = true;
            _loadingStartTime = Time.time;
        }
        #endregion
    }
}
