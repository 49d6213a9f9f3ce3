/*
 * Saves what the shot hit as a preference: the hit object's name under choosePrefKey, or
 * defaultPrefValue when nothing was hit. The target position follows the same choice and uses the
 * hit object's position when there is one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zenject;
using Tan.Util;

public class ChoosableTarget : TargetBehaviour {

    public string choosePrefKey;
    public string defaultPrefValue;

    [Inject] protected Bullet bullet;

    protected override void OnPlayHit () {
        if (bullet.GetHitted () == null) {
            PlayerPrefs.SetString (choosePrefKey, defaultPrefValue);
        } else {
            PlayerPrefs.SetString (choosePrefKey, bullet.GetHitted ().name);
        }
    }
    protected override void OnReset () {
        base.OnReset ();
    }

    public override Vector3 GetTargetPos () {
        GameObject hitted = bullet.GetHitted ();
        if (hitted != null) {
            return hitted.transform.position;
        }
        return transform.position;
    }
}
