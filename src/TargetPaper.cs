using UnityEngine;

/// <summary>
/// The result screen's paper: its target mark and the root of the UI bullet holes.
/// </summary>
public class TargetPaper : MonoBehaviour
{
    public Transform targetMark;
    public Transform bulletHolesRoot;

    private float targetMarkInitialY;

    void Awake()
    {
        // UI positions are screen pixels; kept relative to the camera centre.
        targetMarkInitialY = Camera.main.ScreenToWorldPoint(targetMark.position).y - Camera.main.transform.position.y;
    }

    public Transform GetTargetMarkTrans()
    {
        return targetMark;
    }

    public Transform GetUIBulletHolesRoot()
    {
        return bulletHolesRoot;
    }

    /// <summary>
    /// The mark's starting y in world units above the camera centre.
    /// </summary>
    public float GetTargetMarkInitialY()
    {
        return targetMarkInitialY;
    }
}
