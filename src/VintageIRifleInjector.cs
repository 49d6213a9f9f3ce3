/*
 * Runs the base rifle setup, then puts on the aim skin for the rifle's ID; taking off removes only
 * the aim skin.
 */
using UnityEngine;

public class VintageIRifleInjector : RifleInjector
{
    public override void PutOn(Rifle rifle)
    {        
        base.PutOn(rifle);
        aimSkin.PutOn((int)rifle.id);
    }

    public override void TakeOff()
    {
        aimSkin.TakeOff();
    }
}
