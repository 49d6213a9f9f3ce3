/*
 * Shows a rate-the-app dialog that pauses the game. Showing scales the panel in and sets timeScale
 * to 0. Rate opens the store URL for the current platform and then hides. Hiding shrinks the
 * panel, then deactivates it, restores timeScale to 1 and fires onHide. Tweens run on unscaled
 * time, so they animate while paused.
 */
using DG.Tweening;
using Tan.Util;
using UnityEngine;

namespace Tan.Encourage
{
    public class RateUs : MonoBehaviour
    {
        public GameObject dialog;

        public delegate void OnShow();
        public delegate void OnHide();
        public OnShow onShow;
        public OnHide onHide;

        public string androidURL = @"market://details?id=패키지";
        public string iosURL = "itms-apps://itunes.apple.com/app/앱스토어아이디";
        public bool IsShowing => isShowing;

        bool isShowing;

        void Awake()
        {
            dialog.SetActive(false);
        }

        public void ShowDialog()
        {
            dialog.SetActive(true);
            dialog.transform.SetLocalScaleX(0.7f);
            dialog.transform.SetLocalScaleY(0f);
            // SetUpdate(true) puts these tweens on unscaled time; otherwise they would stall once
            // timeScale becomes 0 below.
            dialog.transform.DOScaleX(1f, 0.15f).SetEase(Ease.InOutSine).SetUpdate(true);
            dialog.transform.DOScaleY(1f, 0.3f).SetEase(Ease.InOutSine).SetUpdate(true);
            Time.timeScale = 0;
            if (onShow != null)
            {
                this.onShow();
            }
            isShowing = true;
        }

        public void Rate()
        {
            // Any platform other than the iPhone player, including the editor, gets the Android
            // URL.
            UnityEngine.Application.OpenURL(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ? iosURL : androidURL);
            HideDialog();
        }

        public void HideDialog()
        {
            // Kills any show tweens still running, so they cannot fight the shrink.
            dialog.transform.DOKill();
            dialog.transform.DOScaleY(0, 0.2f).SetEase(Ease.InOutSine).OnComplete(() => OnHideEnd()).SetUpdate(true);
        }

        void OnHideEnd()
        {
            dialog.SetActive(false);
            Time.timeScale = 1;
            if (onHide != null)
            {
                this.onHide();
            }
            // IsShowing stays true for the whole hide tween and clears only after it completes.
            isShowing = false;
        }
    }
}
