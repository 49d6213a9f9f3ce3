// Stand-ins for the game's ad, store, game-service and analytics wrappers (namespace Tan.Third), written for this
// project from their callers. None of these services is rebuilt: each call logs one line. They are MonoBehaviours that
// the game's Tan.Pattern.Singleton<T> finds (stubs/ cannot derive from the game's own Singleton, which builds on it).
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Events;

namespace Tan.Third
{
    public class Ads : MonoBehaviour
    {
        static Ads instance;

        /// <summary>Like Singleton&lt;Ads&gt;.Instance: the scene's Ads, else a new object named after the type.</summary>
        public static Ads Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<Ads>() ?? new GameObject(typeof(Ads).ToString()).AddComponent<Ads>();
                return instance;
            }
        }

        /// <summary>The "no_ads" purchase, as restored by RestorePreBinder; nothing else sets it.</summary>
        public bool NoAds => ObscuredPrefs.GetBool("no_ads", false);

        public void ShowBanner(bool show)
        {
            if (!NoAds) Console.WriteLine("ads: banner shown");
        }

        public void HideBanner()
        {
            if (!NoAds) Console.WriteLine("ads: banner hidden");
        }

        public bool ShowInterstitial()
        {
            if (NoAds) return false;
            Console.WriteLine("ads: interstitial shown");
            return true;
        }

        /// <summary>The video is answered as watched on a later frame.</summary>
        public void ShowRewardedVideo(UnityEvent<bool> onReward)
        {
            Console.WriteLine("ads: rewarded video shown");
            StartCoroutine(Answer(onReward, true));
        }

        internal static IEnumerator Answer(UnityEvent<bool> callback, bool result)
        {
            yield return null;
            callback.Invoke(result);
        }
    }

    public class IAP : MonoBehaviour
    {
        /// <summary>What the store answers; unpaid unless a test's own call sets it.</summary>
        public bool answerPaid;

        /// <summary>The store answers on a later frame.</summary>
        public void Buy(string itemName, UnityEvent<bool> onProcessingComplete)
        {
            Console.WriteLine("store: buy " + itemName + (answerPaid ? " (paid)" : " (unpaid)"));
            StartCoroutine(Ads.Answer(onProcessingComplete, answerPaid));
        }
    }

    public class Socials : MonoBehaviour
    {
        public void ReportAchievement(string name, double progress) => Console.WriteLine("achievement: report " + name + " " + progress);
        public void ShowAchievement() => Console.WriteLine("achievement: show");
    }

    public class FacebookManager : MonoBehaviour
    {
        public void LogEvent(string name) => Console.WriteLine("analytics: " + name);
        public void LogEvent(string name, float value) => Console.WriteLine("analytics: " + name + " " + value);
    }
}
