/*
 * On every play end, logs a "try" event. For a stage not yet cleared, it also logs "clearStage"
 * and "clearStageBullet" events suffixed with the stage ID, for example "clearStage7"; the second
 * is valued by the relative vector count.
 */
using Tan.Pattern;
using Tan.Third;
using Zenject;

public class TryEventRequester : GameBehaviour
{
    [Inject]
    private BulletHoleMaker bulletHoleMaker;

    protected override void OnPlayEnd()
    {
        Singleton<FacebookManager>.Instance.LogEvent("try", 1);
        if(!stageSaver.IsClearStage(stageSaver.SavedCurrentStageID))
        {
            Singleton<FacebookManager>.Instance.LogEvent("clearStage" + stageSaver.SavedCurrentStageID, 1);
            Singleton<FacebookManager>.Instance.LogEvent("clearStageBullet" + stageSaver.SavedCurrentStageID, bulletHoleMaker.GetRelativeVectorCount());
        }
    }
}
