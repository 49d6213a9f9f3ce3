/*
 * Drives the pause menu and the stage controller: retrying and going to the next stage from the
 * result screen, paging stages while paused, and stepping stages at either end of the range. Tests
 * tap, click and wait simulated seconds through the GameTest helpers and read the saved current
 * stage through Stage. Outcomes are checked through active objects, UI texts, the game status and
 * the logged banner lines.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    /// <summary>
    /// Reads the saved current stage, which each stage move changes.
    /// </summary>
    static int Stage => Find<StageSaver>().SavedCurrentStageID;

    [Fact]
    public void RetryNextAndPausePickMoveBetweenStages()
    {
        Launch();
        Play();
        ShootAtCentre();
        Wait(2);
        // Retry hides the result and returns to PlayStart on the same stage.
        Click("Retry");
        Assert.False(Active("Result"));
        Assert.Equal(Game.Status.PlayStart, Find<Game>().GameStatus.Value);
        ShootAtCentre();
        Wait(2);
        Click("Next");
        Assert.Equal(2, Stage);
        Assert.True(Active("Stage2"));
        Assert.False(Active("Stage1"));
        Wait(1.5f);
        // A tap 1.5 s into a stage fixes the horizontal aim, so the game is mid-aim when paused.
        EngineHost.Tap();
        Click("PauseButton");
        Assert.Contains("ads: banner hidden", Output);
        Assert.Equal("STAGE 2", TextOf("StageText"));
        Wait(0.15f);
        Assert.InRange(((RectTransform)GameObject.Find("Slider").transform).anchoredPosition.x, -1000, -1);
        // Picking the unlocked stage 1 and resuming moves play to stage 1 and restarts aiming from
        // the horizontal line, and the banner hidden for pausing is shown again afterwards.
        Click("StagePrevious");
        Assert.Equal("STAGE 1", TextOf("StageText"));
        Click("Resume");
        Wait(0.4f);
        Assert.False(Active("Pause"));
        Assert.True(Output.LastIndexOf("ads: banner shown") > Output.IndexOf("ads: banner hidden"));
        Assert.Equal(1, Stage);
        Assert.True(Active("Stage1"));
        Assert.True(Active("HorizontalAimLine"));
        Assert.False(Active("VerticalAimLine"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LockedStageIsNotPickedAndResumeKeepsAiming()
    {
        Launch();
        Play();
        Wait(1.5f);
        EngineHost.Tap();
        Click("PauseButton");
        // A tap while paused does not reach the game; the status stays PlayStart.
        EngineHost.Tap();
        Assert.Equal(Game.Status.PlayStart, Find<Game>().GameStatus.Value);
        // Stage 2 is locked, so it is shown but not picked: resuming keeps stage 1 and the
        // vertical aim line from before pausing, and the next tap shoots.
        Click("StageNext");
        Assert.Equal("STAGE 2 LOCKED", TextOf("StageText"));
        Click("Resume");
        Wait(0.3f);
        Assert.Equal(1, Stage);
        Assert.True(Active("VerticalAimLine"));
        EngineHost.Tap();
        Assert.Equal(Game.Status.PlayShoot, Find<Game>().GameStatus.Value);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NextAndPreviousStayWithinTheStages()
    {
        Launch();
        var controller = Find<StageController>();
        // At stage 1 there is no previous stage, so nothing moves and the status stays GameStart.
        controller.PreparePrevious();
        Assert.Equal(1, Stage);
        Assert.Equal(Game.Status.GameStart, Find<Game>().GameStatus.Value);
        Find<StageSaver>().SavedCurrentStageID = Scenes.TargetKinds.Length;
        // At the last stage next is refused the same way; a move that does happen, back to Last -
        // 1, sets PlayStart.
        controller.PrepareNext();
        Assert.Equal(Scenes.TargetKinds.Length, Stage);
        Assert.Equal(Game.Status.GameStart, Find<Game>().GameStatus.Value);
        controller.PreparePrevious();
        Assert.Equal(Scenes.TargetKinds.Length - 1, Stage);
        Assert.Equal(Game.Status.PlayStart, Find<Game>().GameStatus.Value);
        Assert.Empty(EngineHost.Errors);
    }
}
