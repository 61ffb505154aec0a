/*
 * Holds the Skin that one row of a skins scroll list shows.
 */
namespace UI.Skins
{
    public class SkinItemData : ScrollListItemRendererData<SkinItemRenderer, SkinItemData>
    {
        public Skin Skin;

        public SkinItemData(ScrollList<SkinItemRenderer, SkinItemData> list) : base(list) { }
    }
}
