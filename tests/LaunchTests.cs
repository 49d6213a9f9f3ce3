using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchGivesRifleAndTutorialThenTapToShoot()
    {
        Scenes.Start();
        Wait(1.4f);
        Assert.Null(Object.FindObjectOfType<Game>());
        Wait(0.2f);
        Assert.NotNull(Object.FindObjectOfType<Game>());
        Assert.True(Find<RifleSaver>().IsOwn(RifleID.standard1));
        Assert.True(GameObject.Find("TutorialContent") != null);
        Assert.True(GameObject.Find("TapToShoot") == null);
        Click("HideTutorial");
        Wait(0.2f);
        Assert.True(GameObject.Find("TapToShoot") != null);
        Assert.Contains("ads: banner shown", Output);
        Assert.Empty(EngineHost.Errors);
    }
}
