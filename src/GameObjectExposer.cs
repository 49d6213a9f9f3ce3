/*
 * Exposes activation of its own GameObject as parameterless methods, a form that inspector-wired
 * UnityEvents can call.
 */
using UnityEngine;

public class GameObjectExposer : MonoBehaviour
{

    public void SetActiveTrue()
    {
        this.gameObject.SetActive(true);
    }

    public void SetActiveFalse()
    {
        this.gameObject.SetActive(false);
    }
}
