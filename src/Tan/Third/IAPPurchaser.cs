/*
 * Base class for in-app purchase triggers. RequestIAP asks the IAP singleton to buy itemName,
 * passes onProcessingComplete as the callback, and shows the Loading overlay. When the callback
 * returns a result, success optionally logs "iap_" plus itemName, then invokes onReward and
 * OnReward. Failure invokes onFail and then OnFail.
 */
using Tan.Pattern;
using Tan.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Tan.Third
{
    public abstract class IAPPurchaser : MonoBehaviour
    {
        [SerializeField] string itemName;
        [SerializeField] bool trackingEvent = false;

        BoolEvent onProcessingComplete;
        public UnityEvent onReward;
        public UnityEvent onFail;

        virtual protected void Awake()
        {
            onProcessingComplete = new BoolEvent();
            onProcessingComplete.AddListener(OnProcessingComplete);
        }

        public void RequestIAP()
        {
            Singleton<IAP>.Instance.Buy(itemName, onProcessingComplete);
            Singleton<Loading>.Instance.Show();
        }

        void OnProcessingComplete(bool isSuccess)
        {
            if (isSuccess)
            {
                if (trackingEvent)
                    Singleton<FacebookManager>.Instance.LogEvent("iap_" + itemName);

                if(null != onReward)
                    onReward.Invoke();

                OnReward();
            }
            else
            {
                if (null != onFail)
                    onFail.Invoke();

                OnFail();
            }

            // The overlay is hidden on both success and failure, after the reward or fail handlers
            // have run.
            Singleton<Loading>.Instance.Hide();
        }

        virtual protected void OnFail()
        {
        }

        abstract protected void OnReward();
    }
}
