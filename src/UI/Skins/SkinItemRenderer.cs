/*
 * Draws one row of the skins list: the GameObject takes the skin's id as its name, and the badge
 * shows the unlocked sprite only once the skin's achievement is complete.
 */
using Data;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Skins
{
    public class SkinItemRenderer : ScrollListItemRenderer<SkinItemData, SkinItemRenderer>
    {
        [SerializeField] private Image _badge;

        protected override void UpdateRenderer()
        {
            var skin = Data.Skin;
            gameObject.name = skin.Id;
            _badge.sprite = AchievementsManager.Instance.GetAchievementForSkin(skin).IsComplete()
                ? skin.SkinBadge
                : skin.SkinBadgeLocked;
        }
    }
}
