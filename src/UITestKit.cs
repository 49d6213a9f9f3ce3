/*
 * Logs at Awake that the test kit is running on this GameObject, using the object's name.
 */
using UnityEngine;

public class UITestKit : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("[ I ]" + gameObject.name + " UITestKit is running");
    }
}
