/*
 * Decides for each call whether to show an interstitial ad. An empty show array means every call
 * shows one. Otherwise, the flag at the index returned by GetCircularIndex for showIndex decides.
 * A successful ShowInterstitial logs "ads_interstitial_" plus key.
 */
using Tan.Pattern;
using Tan.Util;
using UnityEngine;

namespace Tan.Third
{
	public class InterstitialShower : MonoBehaviour 
	{
		public string key;
		public bool[] show;

        public void Show(int showIndex)
        {
            if (IsEveryTime())
            {
                Debug.Log("Show! EveryTime");

                if (Singleton<Ads>.Instance.ShowInterstitial())
                    Singleton<FacebookManager>.Instance.LogEvent("ads_interstitial_" + key);

                return;
            }

            int index = Util.Util.GetCircularIndex<bool>(show, showIndex);
            
            if (show[index])
            {
                Debug.Log("Show!");

                if (Singleton<Ads>.Instance.ShowInterstitial())
                    Singleton<FacebookManager>.Instance.LogEvent("ads_interstitial_" + key);
            }
        }

		bool IsEveryTime()
		{
			// A length of zero counts as every time, so leaving show empty shows an ad on each
			// call.
			if (0 >= show.Length)
				return true;

			return false;
		}
	}
}
