/*
 * Marks its object to persist across scene loads on wake, then removes this component.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this);
        Destroy(this);
    }
}
