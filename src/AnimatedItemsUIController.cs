/*
 * Every public path records the rest scales first, then kills the tweens on each item's transform
 * before setting its own scale, so a hide started during a show, or the reverse, takes over at
 * once. Show plays ShowAnimated, and Hide(false) runs HideNormal. Only the animated hide leaves
 * items at scale zero.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shows a panel's items by scaling each up from zero, and hides them. Each item's rest scale is
/// taken at first use, so repeated shows and hides keep it.
/// </summary>
public class AnimatedItemsUIController : MonoBehaviour, IUIController
{
    private const float Duration = 0.3f;

    public GameObject[] Items;

    private Vector3[] _restScales;

    public void Show()
    {
        ShowAnimated();
    }

    public void Hide(bool animated = true)
    {
        if (!animated)
        {
            HideNormal();
            return;
        }

        // The scales are captured before any shrink. If they were recorded after an animated hide,
        // they would be zero and later shows would grow to nothing.
        RememberScales();
        foreach (var item in Items)
        {
            DOTween.Kill(item.transform);
            // The item is deactivated only when the shrink completes. A kill before then drops
            // that callback, so the item stays active.
            item.transform.DOScale(Vector3.zero, Duration).OnComplete(() => item.SetActive(false));
        }
    }

    public void ShowAnimated()
    {
        RememberScales();
        for (var i = 0; i < Items.Length; i++)
        {
            var item = Items[i].transform;
            DOTween.Kill(item);
            Items[i].SetActive(true);
            item.localScale = Vector3.zero;
            item.DOScale(_restScales[i], Duration);
        }
    }

    public void HideNormal()
    {
        RememberScales();
        for (var i = 0; i < Items.Length; i++)
        {
            DOTween.Kill(Items[i].transform);
            // Puts back the rest scale, undoing any half-run tween.
            Items[i].transform.localScale = _restScales[i];
            Items[i].SetActive(false);
        }
    }

    private void RememberScales()
    {
        if (_restScales != null)
        {
            return;
        }

        _restScales = new Vector3[Items.Length];
        for (var i = 0; i < Items.Length; i++)
        {
            _restScales[i] = Items[i].transform.localScale;
        }
    }
}
