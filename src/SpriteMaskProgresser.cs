/*
 * Moves this transform along the line from startLocalPos to endLocalPos according to a ratio,
 * either at once or through a PositionTween component that Awake adds. A tweened move always
 * starts from the current local position, so a call made mid-move carries on from where the object
 * is. Disabling the object stops any running move.
 */
using UnityEngine;

public class SpriteMaskProgresser : MonoBehaviour 
{
	public Vector3 startLocalPos;
	public Vector3 endLocalPos;
	public AnimationCurve progressCurve;

	Transform spriteTrans;
	Tan.Tween.PositionTween posTweener;

	void Awake()
	{
		spriteTrans = transform;

		posTweener = gameObject.AddComponent<Tan.Tween.PositionTween>();
		posTweener.animCurve = progressCurve;
		posTweener.isLoop = false;
		posTweener.ignoreTimeScale = false;
		posTweener.duration = 1f;
	}

	/// <summary>
	/// targetRatio is not clamped, so values outside 0 to 1 land beyond the endpoints; for example,
	/// start (0,0,0), end (2,0,0) and ratio 0.5 give (1,0,0).
	/// </summary>
	public void Progress(float targetRatio, float duration = 0f)
	{
		var vec = endLocalPos - startLocalPos;

		// A duration of exactly zero (the default) places the transform at once, with no tween.
		if(0f == duration)
		{
			spriteTrans.localPosition = startLocalPos + targetRatio * vec;
		}
		else
		{
			if(posTweener.IsPlaying())
			{
				posTweener.Stop();

				posTweener.fromLocalPos = transform.localPosition;
				posTweener.toLocalPos = startLocalPos + targetRatio * vec;
				posTweener.duration = duration;
				posTweener.Play();
			}
			else
			{
				posTweener.fromLocalPos = transform.localPosition;
				posTweener.toLocalPos = startLocalPos + targetRatio * vec;
				posTweener.duration = duration;
				posTweener.Play();
			}
		}
	}

	void OnDisable()
	{
		if(posTweener.IsPlaying())
			posTweener.Stop();
	}
}
