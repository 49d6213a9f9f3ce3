/*
 * Singleton that, on each Show call, takes an object from the EZObjectPool on its own GameObject
 * and places it at a fixed position.
 */
using UnityEngine;
using DG.Tweening;
using EZObjectPools;

public class Toast : Tan.Pattern.Singleton<Toast>
{
    private EZObjectPool pool;

    private Vector3 showStartPos = new Vector3(0f, 439f, 0f);


    protected Toast()
    {
    }

    void Awake()
    {
        this.pool = GetComponent<EZObjectPool>();
    }
    public void Show() {
        GameObject notice;
        this.pool.TryGetNextObject(showStartPos, Quaternion.identity, out notice);
    }
}
