/*
 * Base for per-item data. It holds the owning list, fixed at construction, so a clicked renderer
 * can send its selection back through Data.List.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public abstract class ScrollListItemRendererData<ItemRenderer,
        ItemRendererData> where
        ItemRenderer :
        ScrollListItemRenderer<ItemRendererData, ItemRenderer> where
        ItemRendererData :
        ScrollListItemRendererData<ItemRenderer, ItemRendererData>
    {
        public ScrollList<ItemRenderer, ItemRendererData> List { get; private set; }

        protected ScrollListItemRendererData(ScrollList<ItemRenderer, ItemRendererData> list)
        {
            List = list;
        }
    }
}
