/*
 * Uses TargetBehaviour's default reset, hit condition and target position unchanged.
 */
using UnityEngine;

public class StaticTarget : TargetBehaviour {
}
