/*
 * Keeps the equipped rifle in step with the saved choice. On Start it equips the saved rifle; on
 * resume from pause it re-equips only if the selector's choice differs. Equipping saves the ID,
 * takes off every injector, then hands the rifle's design data to the injector for that ID.
 */
using Tan.Util;
using UnityEngine;
using UniRx;
using Zenject;

public class RifleController : GameBehaviour
{
    [Inject] private RifleSaver rifleSaver = default;
    [Inject] private RifleSelector rifleSelector = default;

    private RifleInjector currentInjector;
    [Inject] RifleInjector[] injectors = default;

    private void Start()
    {
        EquipRifle(rifleSaver.SavedCurrentRifle);
    }

    protected override void OnGameResume(bool isChangeStage)
    {
        bool isSelectChanged = rifleSaver.SavedCurrentRifle != rifleSelector.SelectedRifle;

        if (isSelectChanged)
        {
            EquipRifle(rifleSelector.SelectedRifle);
        }
    }

    public void EquipRifle(RifleID rifleID)
    {
        // Saving publishes the change on RifleSaver's stream before the visuals are swapped.
        rifleSaver.SavedCurrentRifle = rifleID;
        TakeAllOff();
        PutOn(rifleSaver.rifleDesign.Get(rifleID));
    }

    private void TakeAllOff()
    {
        for(int i = 0; i < injectors.Length; i++)
            injectors[i].TakeOff();
    }

    private void PutOn(Rifle rifle)
    {
        // Injectors are indexed by ID minus one, so ID 1 uses injectors[0] and ID 3 uses
        // injectors[2]; injector order must match the ID numbering.
        currentInjector = injectors[(int)rifle.id - 1];
        currentInjector.PutOn(rifle);
    }
}
