using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Pause menu page of stages; only an unlocked page becomes the selected stage.
/// </summary>
public class StageSelector : MonoBehaviour
{
    public Text stageText;

    [Inject] StageSaver stageSaver = default;

    private int page;

    /// <summary>
    /// Game.Pause sets it to the stage being played.
    /// </summary>
    public int SelectedStage { get; set; }

    void OnEnable()
    {
        page = SelectedStage;
        UpdateUI();
    }

    public void Next()
    {
        page = Mathf.Min(page + 1, stageSaver.stageDesign.Count);
        UpdateUI();
    }

    public void Previous()
    {
        page = Mathf.Max(page - 1, 1);
        UpdateUI();
    }

    private void UpdateUI()
    {
        bool isUnlocked = page <= stageSaver.SavedChallengeStageID;
        if (isUnlocked)
        {
            SelectedStage = page;
        }
        stageText.text = "STAGE " + page + (isUnlocked ? "" : " LOCKED");
    }
}
