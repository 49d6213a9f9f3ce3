/*
 * Target whose Contents child shrinks to zero scale on reset and grows to full scale over 0.1 s
 * when hit.
 */
using DG.Tweening;
using Tan.Util;
using UnityEngine;

public class Toothpaste : TargetBehaviour
{
	private Transform contentsTrans;

    protected override void Awake()
    {
        base.Awake();
        contentsTrans = transform.Find("Contents");
    }

    protected override void OnPlayHit()
    {
        contentsTrans.DOScale(Vector3.one, 0.1f);
    }

    protected override void OnReset()
    {
        base.OnReset();
        contentsTrans.SetLocalScale(0, 0, 0);
    }
}
