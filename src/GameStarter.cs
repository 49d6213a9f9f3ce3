/*
 * Starts the game on scene start while fading out a covering image over 0.7 seconds, then hides
 * it, and shows the ad banner.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Zenject;

public class GameStarter : MonoBehaviour {

    public GameObject startTransitionImage;
    [Inject] Game game = default;

	private void Start ()
	{
		startTransitionImage.SetActive(true);
		startTransitionImage.GetComponent<Image>().DOFade(0f, 0.7f).OnComplete(OnTransitionEnd);
		// The game starts at once, without waiting for the fade to finish.
		game.StartGame();
		Tan.Pattern.Singleton<Tan.Third.Ads>.Instance.ShowBanner(true);
	}

	private void OnTransitionEnd()
	{
		startTransitionImage.SetActive(false);
	}
}
