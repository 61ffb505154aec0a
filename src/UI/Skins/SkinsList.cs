namespace UI.Skins
{
    public class SkinsList : ScrollList<SkinItemRenderer, SkinItemData>
    {
        public void RefreshList(Skin.SkinType type) => throw new System.NotImplementedException();
        protected override void OnItemSelected() => throw new System.NotImplementedException();
    }

    public class SkinItemRenderer : ScrollListItemRenderer<SkinItemData, SkinItemRenderer>
    {
        protected override void UpdateRenderer() => throw new System.NotImplementedException();
    }

    public class SkinItemData : ScrollListItemRendererData<SkinItemRenderer, SkinItemData>
    {
        public SkinItemData(ScrollList<SkinItemRenderer, SkinItemData> list) : base(list) { }
    }

    public class SkinsScreen : UnityEngine.MonoBehaviour
    {
        public void Open() => throw new System.NotImplementedException();
    }
}
