/*
 * Fades the attached SpriteRenderer's alpha with DOTween, either once or looping without end, and
 * kills any running fade before a new one or on request.
 */
using UnityEngine;
using DG.Tweening;

public class SpriteFlashAnimator : MonoBehaviour
{
    [SerializeField] private AnimationCurve curve;
    [SerializeField] bool isPingPong = false;

    SpriteRenderer sprite;

    Tweener tweener = null;

	void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
	}

    public void Play(float start, float end, float duration, bool isPingPong = false)
    {
        // An earlier fade, looping or not, is killed so it cannot fight the new one.
        Stop();

        // Alpha is set to start first so the fade runs from start to end rather than from whatever
        // alpha the sprite had.
        var color = sprite.color;
        color.a = start;
        sprite.color = color;

        tweener = sprite.DOFade(end, duration);
        // Only the looping case uses the serialized curve as its ease; a single fade keeps
        // DOTween's default ease.
        if (isPingPong)
        {
            tweener.SetLoops(-1)
                   .SetEase(curve);
        }
    }

    public void Stop()
    {
        if (null != tweener)
        {
            tweener.Kill();
        }
    }
}
