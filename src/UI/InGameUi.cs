/*
 * Drives the in-game HUD: the distance and money labels, the dive bar, the new-skin badge and four
 * upgrade buttons. Each upgrade handler plays sounds, charges the current price through Upgrades,
 * saves, raises the level, then calls UpdateButtons to redraw prices, levels and affordability,
 * and reports the purchase to analytics. Start must capture the level label template before the
 * first UpdateButtons overwrites that label. The fade methods tween whole canvas groups with
 * DOTween.
 */
using System.Collections.Generic;
using System.Globalization;
using Data;
using DG.Tweening;
using EmptyGame.Misc;
using Gameplay;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class InGameUi : MonoBehaviour
    {
        [SerializeField]
        private Text _scoreText;

        [SerializeField]
        private Text _moneyText;
        
        [SerializeField]
        private CanvasGroup _canvasGroup;

        [SerializeField]
        private CanvasGroup _upgradesGroup;

        [SerializeField]
        private Button _throwUpgradeButton;
        
        [SerializeField]
        private Text _throwUpgradePriceText;
        
        [SerializeField]
        private Text _throwUpgradeText;

        [SerializeField]
        private Button _airSpeedUpgradeButton;
        
        [SerializeField]
        private Text _airSpeedUpgradePriceText;
        
        [SerializeField]
        private Text _airSpeedUpgradeText;

        [SerializeField]
        private Button _bouncinessUpgradeButton;
        
        [SerializeField]
        private Text _bouncinessUpgradePriceText;
        
        [SerializeField]
        private Text _bouncinessUpgradeText;

        [SerializeField]
        private Button _offlineEarningsButton;
        
        [SerializeField]
        private Text _offlineEarningsUpgradePriceText;
        
        [SerializeField]
        private Text _offlineEarningsText;

        [SerializeField]
        private GameObject _inGameComponentsContainer;

        [SerializeField]
        private Slider _diveBar;

        [SerializeField]
        private GameObject _newIcon;
        
        /// <summary>
        /// Template taken from the throw label's authored text, shared by all four level labels;
        /// any {0} in it receives the displayed level.
        /// </summary>
        private string _levelBaseString;

        private void Awake()
        {
            _inGameComponentsContainer.SetActive(false);
        }

        private void Start()
        {
            // This must be read before UpdateButtons runs, because that call replaces this label
            // with already-formatted text and the template would be lost.
            _levelBaseString = _throwUpgradeText.text;
            
            UpdateButtons();
        }

        public void UpdateDisplay(int score, double currentMoney)
        {
            // Uses en-US grouping whatever the device locale, so 12345 shows as "12,345" followed
            // by the localized distance unit.
            _scoreText.text = score.ToString(
                "N0", CultureInfo.CreateSpecificCulture("en-US")) + LeanLocalization.GetTranslation("distance_unit").Text;
            _moneyText.text = BigNumberFormatter.MinifyNumber(currentMoney);
        }

        public void DisableUpgrades()
        {
            // Only tweens alpha to zero over 0.2 seconds; the group's interactable and
            // blocksRaycasts flags are left as they are.
            _upgradesGroup.DOFade(0f, 0.2f);
        }

        public void FadeIn(float duration)
        {
            _canvasGroup.DOFade(1f, duration);
        }
        
        public void FadeOut(float duration)
        {
            _canvasGroup.DOFade(0f, duration);
        }

        /// <summary>
        /// Derives every label and button state from Upgrades, so call it after any change to money
        /// or levels.
        /// </summary>
        public void UpdateButtons()
        {
            _throwUpgradePriceText.text = "$" + BigNumberFormatter.MinifyNumber(Upgrades.Instance.GetThrowLevelUpgradePrice());
            _airSpeedUpgradePriceText.text = "$" + BigNumberFormatter.MinifyNumber(Upgrades.Instance.GetAirSpeedUpgradePrice());
            _bouncinessUpgradePriceText.text = "$" + BigNumberFormatter.MinifyNumber(Upgrades.Instance.GetBouncinessUpgradePrice());
            _offlineEarningsUpgradePriceText.text = "$" + BigNumberFormatter.MinifyNumber(Upgrades.Instance.GetOfflineEarningsUpgradePrice());

            // Levels are stored starting at zero, so the +1 makes stored level 0 display as 1.
            _throwUpgradeText.text = string.Format(_levelBaseString, Upgrades.Instance.GetThrowForceLevel() + 1);
            _airSpeedUpgradeText.text = string.Format(_levelBaseString, Upgrades.Instance.GetAirSpeedLevel() + 1);
            _bouncinessUpgradeText.text = string.Format(_levelBaseString, Upgrades.Instance.GetBouncinessLevel() + 1);
            _offlineEarningsText.text = string.Format(_levelBaseString, Upgrades.Instance.GetOfflineEarningsLevel() + 1);

            var money = Upgrades.Instance.GetMoney();
            // A button is enabled when money equals or exceeds its price; with money 100 and price
            // 100 it is enabled.
            _throwUpgradeButton.interactable = money >= Upgrades.Instance.GetThrowLevelUpgradePrice();
            _airSpeedUpgradeButton.interactable = money >= Upgrades.Instance.GetAirSpeedUpgradePrice();
            _bouncinessUpgradeButton.interactable = money >= Upgrades.Instance.GetBouncinessUpgradePrice();
            _offlineEarningsButton.interactable = money >= Upgrades.Instance.GetOfflineEarningsUpgradePrice();

            // Unaffordable buttons drop to 70% opacity. Each button needs its own CanvasGroup
            // component, or GetComponent returns null here.
            _throwUpgradeButton.GetComponent<CanvasGroup>().alpha = (_throwUpgradeButton.interactable) ? 1f : 0.7f;
            _airSpeedUpgradeButton.GetComponent<CanvasGroup>().alpha = (_airSpeedUpgradeButton.interactable) ? 1f : 0.7f;
            _bouncinessUpgradeButton.GetComponent<CanvasGroup>().alpha = (_bouncinessUpgradeButton.interactable) ? 1f : 0.7f;
            // The offline earnings button dims further, to 50%.
            _offlineEarningsButton.GetComponent<CanvasGroup>().alpha = (_offlineEarningsButton.interactable) ? 1f : 0.5f;

            _moneyText.text = BigNumberFormatter.MinifyNumber(money);
        }
        
        public void OnUpgradeThrowButtonTriggered()
        {
            SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
            SoundsManager.Instance.Play(SoundsManager.Instance.CoinsSound);
            
            // The price is read before IncrementThrowLevel, so the charge is the price that was
            // shown on the button, not the next level's.
            Upgrades.Instance.IncrementMoney(-Upgrades.Instance.GetThrowLevelUpgradePrice());
            GameManager.Instance.SaveProgress();

            Upgrades.Instance.IncrementThrowLevel();
            
            UpdateButtons();

            // The level is read after the increment, so the event carries the level just bought.
            TrackLevelUpEvent("Throw", PlayerProgress.Instance.GetPlayerData().ThrowLevel);
        }
        
        public void OnUpgradeAirSpeedButtonTriggered()
        {
            SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
            SoundsManager.Instance.Play(SoundsManager.Instance.CoinsSound);
            
            Upgrades.Instance.IncrementMoney(-Upgrades.Instance.GetAirSpeedUpgradePrice());
            GameManager.Instance.SaveProgress();

            Upgrades.Instance.IncrementAirSpeedLevel();
            
            UpdateButtons();
            
            TrackLevelUpEvent("Air Speed", PlayerProgress.Instance.GetPlayerData().AirSpeedLevel);
        }
        
        public void OnUpgradeBouncinessButtonTriggered()
        {
            SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
            SoundsManager.Instance.Play(SoundsManager.Instance.CoinsSound);
            
            Upgrades.Instance.IncrementMoney(-Upgrades.Instance.GetBouncinessUpgradePrice());
            GameManager.Instance.SaveProgress();

            Upgrades.Instance.IncrementBouncinessLevel();
            
            UpdateButtons();
            
            TrackLevelUpEvent("Bounciness", PlayerProgress.Instance.GetPlayerData().BouncinessLevel);
        }
        
        public void OnUpgradeOfflineEarningsButtonTriggered()
        {
            SoundsManager.Instance.Play(SoundsManager.Instance.ButtonClick);
            SoundsManager.Instance.Play(SoundsManager.Instance.CoinsSound);
            
            Upgrades.Instance.IncrementMoney(-Upgrades.Instance.GetOfflineEarningsUpgradePrice());
            GameManager.Instance.SaveProgress();

            Upgrades.Instance.IncrementOfflineEarningsLevel();
            
            UpdateButtons();

            TrackLevelUpEvent("Offline Earnings", PlayerProgress.Instance.GetPlayerData().OfflineEarningsLevel);
        }

        /// <summary>
        /// Sends an "Upgrade Bought" custom event through VoodooSauce, with the upgrade name and
        /// level as parameters.
        /// </summary>
        private void TrackLevelUpEvent(string upgradeName, int level)
        {
            var parameters = new Dictionary<string, object>();
            parameters["Upgrade"] = upgradeName;
            parameters["Level"] = level;
            VoodooSauce.TrackCustomEvent("Upgrade Bought", parameters);
        }
        
        public void OnResetUpgradesButtonTriggered()
        {
            // Redrawing afterwards makes prices, levels and affordability match the reset state.
            Upgrades.Instance.ResetEverything();
            UpdateButtons();
        }

        public void OnGetRichButtonTriggered()
        {
            // Adds 999,999,999 money and saves it; the refresh then enables any button this makes
            // affordable.
            Upgrades.Instance.IncrementMoney(999999999);
            GameManager.Instance.SaveProgress();

            UpdateButtons();
        }

        public void UpdateDivingBarFill(float fill)
        {
            // Sets the value directly on the slider's own min–max scale, with no tween.
            _diveBar.value = fill;
        }

        public void CheckIfNewSkinsAreAvailable()
        {
            // The badge follows SkinsManager on every call, so it also hides again when no new
            // skin remains.
            _newIcon.SetActive(SkinsManager.Instance.HasNewSkin());
        }
    }
}
