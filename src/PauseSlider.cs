/*
 * Slides the panel on x between hiddenPosition and shownPositionX, with tweens that ignore time
 * scale and so run during a pause.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides the pause panel in and out on unscaled time.
/// </summary>
public class PauseSlider : MonoBehaviour
{
    public Vector2 hiddenPosition;
    public float shownPositionX;
    public float duration = 0.3f;

    private RectTransform rectTransform;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void ShowSlider()
    {
        rectTransform.DOKill();
        rectTransform.anchoredPosition = hiddenPosition;
        rectTransform.DOAnchorPosX(shownPositionX, duration).SetUpdate(true);
    }

    public void HideSlider(TweenCallback callback)
    {
        // Killing any running slide first keeps show and hide from fighting over the position.
        rectTransform.DOKill();
        rectTransform.DOAnchorPosX(hiddenPosition.x, duration).SetUpdate(true).OnComplete(callback);
    }
}
