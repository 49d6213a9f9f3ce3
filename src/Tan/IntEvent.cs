/*
 * Serializable UnityEvent taking one int, so the inspector can show it.
 */
using System;
using UnityEngine.Events;

namespace Tan
{
    [Serializable]
    public class IntEvent : UnityEvent<int> { }
}
