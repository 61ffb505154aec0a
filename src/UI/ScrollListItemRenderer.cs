/*
 * Base for carousel items: SetData stores the data and has the subclass redraw. Every frame
 * MainContent scales from 1.2 at the list centre down to 0.75 at 150 units or more away. A click
 * on the child Button asks the owning list to select this item.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public abstract class ScrollListItemRenderer<ItemRendererData, ItemRenderer>
        : MonoBehaviour
        where ItemRendererData :
        ScrollListItemRendererData<ItemRenderer, ItemRendererData>
        where ItemRenderer :
        ScrollListItemRenderer<ItemRendererData, ItemRenderer>
    {
        private static readonly float MaxScale = 1.2f;
        private static readonly float MinScale = 0.75f;

        private static readonly float ScaleDistance = 150;

        [SerializeField]
        protected RectTransform MainContent;

        public ItemRendererData Data { get; private set; }

        protected abstract void UpdateRenderer();

        protected void Awake()
        {
            // Only the first Button found among the children gets the click listener.
            var button = GetComponentInChildren<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnClick);
            }
        }

        public void SetData(ItemRendererData data)
        {
            Data = data;
            UpdateRenderer();
        }

        protected void Update()
        {
            var parentX = transform.parent.localPosition.x;
            var localX = transform.localPosition.x;

            // When the x position of the renderer is between specified parameters,
            // we scale the object down
            var distance = Mathf.Clamp(Mathf.Abs(-parentX - localX), 0, ScaleDistance);
            {
                // Linear between the bounds: distance 0 gives 1.2, 150 or more gives 0.75, and 75
                // gives 0.5 × 0.45 + 0.75 = 0.975.
                var scale = (1f - (distance / ScaleDistance)) * (MaxScale - MinScale) + MinScale;
                MainContent.transform.localScale = new Vector3(scale, scale, 1f);
            }
        }

        private void OnClick()
        {
            // Data must be set before a click; its owning list handles the selection and animates
            // the scroll.
            Data.List.SelectItem((ItemRenderer) this, true);
        }
    }
}
