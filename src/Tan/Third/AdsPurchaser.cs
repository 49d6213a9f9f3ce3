/*
 * Base class for rewards unlocked by watching a set number of rewarded ads. The number of views
 * still needed is kept in ObscuredPrefs under "pref" plus id, and defaults to watchCount. Start
 * reports this stored count. Each successful view lowers it and calls OnWatchAds; the last view
 * resets it and calls OnWatchLastAds. Failures raise onFail and call OnFail.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Tan.Pattern;
using UnityEngine;
using UnityEngine.Events;

namespace Tan.Third
{
    public abstract class AdsPurchaser : MonoBehaviour
    {
		[SerializeField] 
        [Header("id must be unique")]
        string id;
		[SerializeField] ObscuredInt watchCount;
        [SerializeField] bool trackingEvent = false;

        BoolEvent onReward;
        string prefKey;

        public IntEvent onRestWatchCountChange = null;
        public UnityEvent onFail = null;

        virtual protected void Awake()
        {
            onReward = new BoolEvent();
            onReward.AddListener(OnReward);

            // Because the key comes from id, two purchasers with the same id share one counter.
            prefKey = "pref" + id;
        }

        virtual protected void Start()
        {
            // With nothing stored yet, the count starts at watchCount.
            int value = ObscuredPrefs.GetInt(prefKey, watchCount);
            OnWatchAds(value);

            if (null != onRestWatchCountChange)
                onRestWatchCountChange.Invoke(value);
        }

        public void RequestAds()
        {
            // Awake must have run first, since it creates the onReward event that is passed here.
            Singleton<Ads>.Instance.ShowRewardedVideo(onReward);
        }

        void OnReward(bool isSuccess)
        {
            if (isSuccess)
            {
                if(trackingEvent)
                    Singleton<FacebookManager>.Instance.LogEvent(id);

                // If the stored count is 3, value becomes 2 and is saved. If it is 1, or 0 or
                // less, value becomes 0.
                int value = 1 < ObscuredPrefs.GetInt(prefKey, watchCount) ? ObscuredPrefs.GetInt(prefKey, watchCount) - 1 : 0;
                // Reaching zero stores watchCount again, so the cycle of views starts over.
                if(value <= 0)
                    ObscuredPrefs.SetInt(prefKey, watchCount);
                else
                    ObscuredPrefs.SetInt(prefKey, value);

                // Listeners get the value from before that reset, so they see 0 on the last view.
                if (null != onRestWatchCountChange)
                    onRestWatchCountChange.Invoke(value);

                if (0 < value)
                    OnWatchAds(value);
                else
                    OnWatchLastAds();
            }
            else
            {
                if (null != onFail)
                    onFail.Invoke();

                OnFail();
            }
        }

        protected virtual void OnFail()
        {
        }

        abstract protected void OnWatchAds(int restCount);
        abstract protected void OnWatchLastAds();
    }
}
