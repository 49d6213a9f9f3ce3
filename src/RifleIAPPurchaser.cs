/*
 * After a completed purchase, marks rifleID as owned in the rifle saver.
 */
using Tan.Third;
using Zenject;

public class RifleIAPPurchaser : IAPPurchaser
{
    public RifleID rifleID;

    [Inject]
    private RifleSaver rifleSaver;

    protected override void OnReward()
    {
        rifleSaver.SetOwn(rifleID);
    }
}
