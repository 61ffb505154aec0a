/*
 * Shows the skins of one type as a scroll list and drives its select and buy buttons. RefreshList
 * rebuilds the rows from SkinsManager and selects the equipped skin. On each selection change, the
 * list shows Select for an unlocked skin or Buy for a locked one, previews the skin and marks it
 * seen. Select equips the skin and saves progress; Buy records a purchase request, shows the
 * preloader and starts the store purchase.
 */
using Data;
using UnityEngine;

namespace UI.Skins
{
    public class SkinsList : ScrollList<SkinItemRenderer, SkinItemData>
    {
        [SerializeField] private Skin.SkinType _type;
        [SerializeField] private GameObject _selectButton;
        [SerializeField] private GameObject _buyButton;

        public void RefreshList(Skin.SkinType type)
        {
            // Each list serves one type set in the Inspector, and a call for the other type leaves
            // it untouched.
            if (type != _type)
            {
                return;
            }

            var skins = SkinsManager.Instance.GetSkinsListForType(_type);
            var current = _type == Skin.SkinType.Ball
                ? SkinsManager.Instance.GetCurrentBallSkin()
                : SkinsManager.Instance.GetCurrentLauncherSkin();
            var items = new SkinItemData[skins.Count];
            // This stays null when the equipped skin is not in this type's list, and SelectItem
            // then receives null.
            SkinItemData currentItem = null;
            for (var i = 0; i < items.Length; i++)
            {
                items[i] = new SkinItemData(this) { Skin = skins[i] };
                if (skins[i] == current)
                {
                    currentItem = items[i];
                }
            }

            SetContent(items);
            SelectItem(currentItem, false);
        }

        protected override void OnItemSelected()
        {
            // Nothing is selected while dragging, so both buttons hide until the list snaps.
            var skin = SelectedItem != null ? SelectedItem.Data.Skin : null;
            var unlocked = skin != null && AchievementsManager.Instance.GetAchievementForSkin(skin).IsComplete();
            _selectButton.SetActive(unlocked);
            _buyButton.SetActive(skin != null && !unlocked);
            if (skin == null)
            {
                return;
            }

            SkinsManager.Instance.SetSkinForPreview(skin);
            skin.MarkAsSeen();
        }

        public void OnSelectButtonTriggered()
        {
            // SelectedItem is not null here, because the buttons are only active while a skin is
            // selected.
            SkinsManager.Instance.SelectSkin(SelectedItem.Data.Skin);
            GameManager.Instance.SaveProgress();
        }

        public void OnBuyButtonTriggered()
        {
            var skin = SelectedItem.Data.Skin;
            SkinsManager.Instance.CreateSkinPurchaseRequest(skin);
            PurchasePopupPreloader.Instance.Show();
            VoodooSauce.Purchase(skin.Id);
            // The store's answer hides the preloader, which clears the popup flag; the screen is still up.
            PopupManager.Instance.PopupShown();
        }
    }
}
