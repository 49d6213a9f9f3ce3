/*
 * Reports the position of a transform assigned in the Inspector as the target position, instead of
 * its own.
 */
using UnityEngine;

public class TargetPosAdjustableTarget : TargetBehaviour {
    public Transform target;
    
    public override Vector3 GetTargetPos() {
	return target.position;
    }
}
