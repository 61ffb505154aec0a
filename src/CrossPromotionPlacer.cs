/*
 * Slides a panel image in and out horizontally with DOTween, after pinning its canvas to the
 * camera's left edge. Start records the panel's laid-out position as the shown target, moves the
 * panel off to the left at once, then calls Show to ease it back in.
 */
using DG.Tweening;
using Misc;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionPlacer : MonoBehaviour
{
public static float AnimDuration = 0.4f;

[SerializeField] private Canvas _crossPromoCanvas;
[SerializeField] private Image _panelImage;

private Vector3 _imageTargetPosition;

private void Start()
{
    if (_panelImage == null)
    {
        return;
    }
    Bounds cameraBounds = CameraUtils.GetCameraBounds();
    Vector3 targetPosition = new Vector3(cameraBounds.min.x, _crossPromoCanvas.transform.position.y);
    targetPosition.z = 0;
    _crossPromoCanvas.transform.position = targetPosition;

    _imageTargetPosition = _panelImage.transform.position;
    // The hidden spot is 1.2 sprite widths left of the target, and Hide uses the same offset, so
    // the two must change together.
    _panelImage.transform.DOMoveX(_imageTargetPosition.x - _panelImage.sprite.bounds.size.x * 1.2f, 0);

    Show();
}

public void Hide()
{
    if (_panelImage == null)
    {
        return;
    }

    _panelImage.transform.DOMoveX(_imageTargetPosition.x - _panelImage.sprite.bounds.size.x * 1.2f, AnimDuration);
}

public void Show()
{
    if (_panelImage == null)
    {
        return;
    }

    _panelImage.transform.DOMoveX(_imageTargetPosition.x, AnimDuration).SetEase(Ease.OutCubic).SetDelay(0.1f);

}

public void DeactivateAfter(float delay)
{
    if (_panelImage == null)
    {
        return;
    }

    DOTween.Sequence().AppendInterval(delay).AppendCallback(() =>
    {
        _panelImage.gameObject.SetActive(false);
    });
}

}
