/*
 * On reset, shows the AndroidRate child and hides the IosRate child, with no platform check.
 */
using UnityEngine;
using DG.Tweening;

public class Rate : TargetBehaviour {
    GameObject android;
    GameObject ios;

    protected override void Awake() {
	android = transform.Find("AndroidRate").gameObject;
	ios = transform.Find("IosRate").gameObject;

	base.Awake();
    }
    
    protected override void OnReset() {
	base.OnReset();
	android.SetActive(true);
	ios.SetActive(false);
    }
}
