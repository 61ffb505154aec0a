/*
 * Generic snapping horizontal carousel. SetContent swaps out the renderers for new prefab copies,
 * one per data entry, and asks Update to rebuild the layout. When a drag ends, a coroutine waits
 * until horizontal speed drops below a threshold, picks the item nearest the centre and tweens the
 * content to centre it. Selection always goes through SelectItem, which calls the subclass's
 * OnItemSelected; starting a drag cancels tweens and clears the selection. Side padding and page
 * width come from the prefab and canvas widths, so the end items can also be centred.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Snapping horizontal scroll list.
    /// The child item renderers must have same size.
    /// The content object must have a horizontal layout group.
    /// </summary>
    public abstract class ScrollList<ItemRenderer, ItemRendererData>
        : MonoBehaviour, IBeginDragHandler, IEndDragHandler
        where ItemRenderer : ScrollListItemRenderer<ItemRendererData, ItemRenderer>
        where ItemRendererData : ScrollListItemRendererData<ItemRenderer, ItemRendererData>
    {
        /// <summary>
        /// Template for every renderer; its RectTransform width sets the page width used by all
        /// position maths.
        /// </summary>
        [SerializeField] private ItemRenderer _itemRendererPrefab;
        /// <summary>
        /// Horizontal ScrollRect speed, in units per second, below which a released drag snaps.
        /// </summary>
        [SerializeField] private float _maxVelocityForSnapping;
        [SerializeField] private float _snapDuration;

        private ScrollRect _scrollRect;
        protected List<ItemRenderer> _itemRenderers;

        /// <summary>
        /// Precomputed width of a page
        /// </summary>
        private float _pageWidth;

        private bool _requestRebuild;

        private bool _awaken;

        /// <summary>
        /// Unique per list through GetInstanceID, so DOTween.Kill with this id stops only this
        /// list's tweens.
        /// </summary>
        protected string TweensId { get; private set; }

        protected ItemRenderer SelectedItem { get; private set; }

        protected abstract void OnItemSelected();

        protected void Awake()
        {
            // in case the set content method was called before awake
            if (_awaken)
            {
                return;
            }

            TweensId = "List.TweensId." + gameObject.GetInstanceID();
            _scrollRect = GetComponent<ScrollRect>();
            _itemRenderers = new List<ItemRenderer>();

            // Needs a ScrollRect on this object and a HorizontalLayoutGroup on its content, or a
            // null reference follows.
            ComputePageWidth();

            _awaken = true;
        }

        public void SetContent(ItemRendererData[] itemsData)
        {
            // in case the set content method was called before awake
            if (!_awaken)
            {
                Awake();
            }

            // Stops any running snap tween or pending snap coroutine before the renderers they
            // target are destroyed.
            DOTween.Kill(TweensId);

            StopAllCoroutines();

            RemoveRenderers();
            DisplayRenderers(itemsData);
        }

        private void DisplayRenderers(
            ItemRendererData[] itemsData)
        {
            foreach (var itemData in itemsData)
            {
                var itemRenderer =
                    Instantiate(_itemRendererPrefab, _scrollRect.content);
                itemRenderer.SetData(itemData);

                _itemRenderers.Add(itemRenderer);
            }

            // Deferred: the next Update rebuilds the layout and recomputes the page width.
            _requestRebuild = true;
        }

        private void RemoveRenderers()
        {
            foreach (var itemRenderer in _itemRenderers)
            {
                // Destroy takes effect at the end of the frame, but clearing the list now means
                // only the new renderers are tracked.
                Destroy(itemRenderer.gameObject);
            }

            _itemRenderers.Clear();
        }

        private void ComputePageWidth()
        {
            var layoutGroup =
                _scrollRect.content.GetComponent<HorizontalLayoutGroup>();
            var canvasRect =
                GetComponentInParent<Canvas>().GetComponent<RectTransform>();

            var itemWidth =
                _itemRendererPrefab
                    .gameObject
                    .GetComponent<RectTransform>()
                    .sizeDelta.x; // Item must have same size !
            
            // Pads each side by half of canvas width minus item width, so the first and last items
            // can reach the centre; a 1080 canvas with 400-wide items gives 340.
            var padding =
                (int) ((canvasRect.sizeDelta.x - itemWidth) / 2);
            
            layoutGroup.padding.left =
                layoutGroup.padding.right =
                    padding;

            // One page is an item plus one gap; 400 wide with spacing 20 gives 420.
            _pageWidth = itemWidth + layoutGroup.spacing;
        }

        private void Update()
        {
            if (_requestRebuild)
            {
                // Forces the new children into position now, so the page width below reflects the
                // updated layout.
                LayoutRebuilder.ForceRebuildLayoutImmediate(
                    _scrollRect.content);
                ComputePageWidth();
                _requestRebuild = false;
            }
        }

        public void SelectItem(
            ItemRendererData itemData,
            bool animated)
        {
            foreach (var itemRenderer in _itemRenderers)
            {
                // Only the first matching renderer is selected; data with no match leaves the
                // selection unchanged.
                if (itemData == itemRenderer.Data)
                {
                    SelectItem(itemRenderer, animated);
                    return;
                }
            }
        }

        /// <summary>
        /// Select the given item.
        /// If it is null, it will deselect the current item.
        /// </summary>
        public void SelectItem(
            ItemRenderer item,
            bool animated)
        {
            // Selecting the current item again does nothing and does not call OnItemSelected.
            if (item == SelectedItem)
            {
                return;
            }

            SelectedItem = item;

            if (item != null)
            {
                // A non-animated selection still runs as a zero-duration tween under TweensId.
                ScrollToItem(item, animated == false ? 0 : _snapDuration);
            }

            OnItemSelected();
        }

        private void StopAnimations()
        {
            DOTween.Kill(TweensId);
            StopAllCoroutines();
        }

        public void OnBeginDrag(PointerEventData data)
        {
            StopAnimations();
            // The cast picks the renderer overload; this clears the selection and calls
            // OnItemSelected with SelectedItem null.
            SelectItem((ItemRenderer) null, false);
        }

        public void OnEndDrag(PointerEventData data)
        {
            StartCoroutine(SnapToClosestPageWhenVelocityIsLowEnough());
        }

        private IEnumerator SnapToClosestPageWhenVelocityIsLowEnough()
        {
            // Checked once per frame until the flick has slowed enough.
            while (Mathf.Abs(_scrollRect.velocity.x) > _maxVelocityForSnapping)
            {
                yield return null;
            }

            var closestItem =
                GetClosestItem(_scrollRect.content.localPosition.x);
            SelectItem(closestItem, true);
        }

        private ItemRenderer GetClosestItem(float contentX)
        {
            // Content x of 0 centres the middle of the row. With 5 items and page 420, maxMovement
            // is 1680: x 0 gives 840/420 = index 2, and x -840 gives 1680/420 = index 4. Needs at
            // least one renderer.
            var maxMovement = (_itemRenderers.Count - 1) * _pageWidth;
            contentX *= -1;
            contentX += maxMovement / 2;

            // The clamp keeps overscroll past either end on the first or last item.
            var index =
                Mathf.Clamp(
                    Mathf.RoundToInt(contentX / _pageWidth),
                    0,
                    _itemRenderers.Count - 1);
            return _itemRenderers[index];
        }

        private void ScrollToItem(
            ItemRenderer itemRenderer,
            float duration)
        {
            var index = _itemRenderers.IndexOf(itemRenderer);
            // Inverse of GetClosestItem. With 5 items and page 420, index 4 gives -(4-2)*420 =
            // -840. With 4 items, index 0 gives 840 minus the half-page shift of 210 = 630, which
            // maps back to index 0.
            var x =
                -(index - _itemRenderers.Count / 2) * _pageWidth;

            if (_itemRenderers.Count % 2 == 0)
            {
                x -= _pageWidth / 2;
            }

            // Clears ScrollRect inertia so it doesn't keep moving the content against the tween.
            _scrollRect.velocity = Vector2.zero;
            _scrollRect
                .content
                .DOLocalMoveX(x, duration)
                .SetId(TweensId);
        }
    }
}
