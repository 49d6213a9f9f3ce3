/*
 * Base class for every target. While enabled, a target registers itself as the StageController's
 * current target and listens for target changes. It resets itself when a changed target has the
 * same stage id. The base reset places the object at the serialized TargetInfo position;
 * subclasses extend it and may override the hit condition and the aim position.
 */
using UniRx;
using Zenject;
using UnityEngine;
using Tan.Coroutine;

public class TargetBehaviour : GameBehaviour {
    [SerializeField] Stage stageData;
    [Inject] StageController stage;
    System.IDisposable onTargetChangeDisposable;

    public TargetInfo Info {
	get { return stageData.target; }
    }

    protected override void Awake() {
	base.Awake();
    }

    protected override void OnEnable() {
	base.OnEnable();
	onTargetChangeDisposable = stage.targetChangeAsObservable.Subscribe(OnTargetChange);
	InjectTarget();
    }

    protected override void OnDisable() {
	base.OnDisable();

	// The null check covers a disable that happens before any subscription was made.
	if (onTargetChangeDisposable != null) {
	    onTargetChangeDisposable.Dispose();
	}
    }

    void OnTargetChange(TargetBehaviour target) {
	// The match is by stage id, not by instance, so any target of the same stage triggers this
	// reset.
	if (target.stageData.id == stageData.id) {
	    OnReset();
	}
    }

    public void InjectTarget() {
	stage.Target = this;
    }

    protected virtual void OnReset() {
	transform.localPosition = Info.Position;
    }

    protected bool IsThisTargetClear() {
	return stageSaver.IsClearStage(stageData.id);
    }

    public virtual bool IsHitCondition() {
	return true;
    }

    public virtual Vector3 GetTargetPos() {
	return transform.position;
    }

    public Stage GetStageData() {
	return stageData;
    }
}
