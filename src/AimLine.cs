/*
 * Sways the line's local position along sway around aim while aiming, one sine cycle per duration.
 * StartAiming plays the aim sound and restarts time at zero, so each aim starts at aim; StopAiming
 * leaves the line where it stopped. Awake keeps the starting duration and sway length for
 * GetOriginDuration and GetOriginSwayDistance.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// An aim line that sways around aim along sway, one back-and-forth per duration.
/// </summary>
public class AimLine : MonoBehaviour
{
    public float duration = 2f;
    public Vector2 aim;
    public Vector2 sway;
    public string aimSound = "aim";

    private float originDuration;
    private float originSwayDistance;
    private bool isAiming;
    private float time;

    void Awake()
    {
        originDuration = duration;
        originSwayDistance = sway.magnitude;
    }

    void Update()
    {
        if (!isAiming)
        {
            return;
        }
        time += Time.deltaTime;
        // With duration 2, time 0.5 gives aim + sway and time 1.5 gives aim - sway.
        transform.localPosition = aim + sway * Mathf.Sin(2 * Mathf.PI * time / duration);
    }

    public float GetOriginDuration()
    {
        return originDuration;
    }

    public float GetOriginSwayDistance()
    {
        return originSwayDistance;
    }

    public void StartAiming()
    {
        SoundPlayer.Instance.PlayOneShotEffect(aimSound);
        time = 0;
        isAiming = true;
    }

    public void StopAiming()
    {
        isAiming = false;
    }

    public void PlayHorizontalLockAnim()
    {
        transform.DOPunchScale(new Vector3(0, 0.5f, 0), 0.2f, 10, 1);
    }

    public void PlayVerticalLockAnim()
    {
        transform.DOPunchScale(new Vector3(0.5f, 0, 0), 0.2f, 10, 1);
    }

    public void SetSprite(Sprite sprite)
    {
        GetComponent<SpriteRenderer>().sprite = sprite;
    }
}
