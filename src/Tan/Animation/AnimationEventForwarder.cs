/*
 * Its OnTrigger method fires the assigned UnityEvent callback, doing nothing when callback is
 * null.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Tan.Animation
{
    public class AnimationEventForwarder : MonoBehaviour
    {
        public UnityEvent callback;

        public void OnTrigger()
        {
            if (callback !=null)
                callback.Invoke();
        }
    }
}
