/*
 * On wake, shrinks this object's x and y scale on screens narrower than 1:2 and records the
 * applied factor in a static shared by all instances.
 */
using UnityEngine;

public class InGameScaler : MonoBehaviour
{
    public static float scale = 1f;
    public float iPhoneXScale = 0.9f;

    private void Awake()
    {
        float ratio = (float)Screen.width / Screen.height;

        // A 1125x2436 screen gives about 0.46, so it is scaled; exactly 0.5 or wider keeps the
        // default scale of 1.
        if (ratio < 0.5f)
        {
            transform.localScale = new Vector3(iPhoneXScale, iPhoneXScale, 1);
            scale = iPhoneXScale;
        }
    }
}
