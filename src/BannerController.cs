/*
 * Hides the ad banner on pause and shows it on every resume, stage change or not.
 */
using Tan.Pattern;
using Tan.Third;

public class BannerController : GameBehaviour
{
    protected override void OnGamePause()
    {
        Singleton<Ads>.Instance.HideBanner();
    }

    protected override void OnGameResume(bool isChangeStage)
    {
        Singleton<Ads>.Instance.ShowBanner(true);
    }
}
