/*
 * Target whose aim point is the world position of the V object found by FindDeeply, rather than
 * its own.
 */
using Tan.Util;
using UnityEngine;

public class WV : TargetBehaviour
{
	private Transform vTrans;

    protected override void Awake()
    {
        base.Awake();
        vTrans = Util.FindDeeply(transform, "V");
    }
    public override Vector3 GetTargetPos()
    {
        return vTrans.position;
    }
}
