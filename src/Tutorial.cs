/*
 * Chooses between the tutorial content and the tap-to-shoot prompt from a saved flag, and records
 * the tutorial as done once it is hidden.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Tutorial : MonoBehaviour
{

    public GameObject tapToShootGo;

    public GameObject tutorialContentGo;

    private readonly int done = 1;

    void Awake()
    {
        TryToShowTutorial();
    }

    private void TryToShowTutorial()
    {
        // An unset key reads as 0, so a first run shows the tutorial.
        bool didTutorial = ObscuredPrefs.GetInt("didTutorial", 0) == done;
        
        tutorialContentGo.SetActive(!didTutorial);

        tapToShootGo.SetActive(didTutorial);
    }

    public void HideTutorial()
    {
        ObscuredPrefs.SetInt("didTutorial", done);

        this.tutorialContentGo.SetActive(false);
        // Called by method name, so renaming ShowTapToStart breaks this delayed call.
        Invoke("ShowTapToStart", 0.1f);
    }

    private void ShowTapToStart()
    {
        this.tapToShootGo.SetActive(true);
    }
}
