/*
 * On first launch, when "didInit" in ObscuredPrefs is missing or false, selects and grants the
 * standard rifle, then sets the flag so later launches skip this.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameIniter : MonoBehaviour
{
    private void Awake()
    {
        var inited = ObscuredPrefs.GetBool ( "didInit", false );
        if ( !inited ) {
            this.GiveDefaultRifle();
		    ObscuredPrefs.SetBool ( "didInit", true );
        }
    }

    private void GiveDefaultRifle() {
        ObscuredPrefs.SetInt ( "currentRifle", (int)RifleID.standard1 );
        ObscuredPrefs.SetBool ( "ownRifle1", true );
    }
}
