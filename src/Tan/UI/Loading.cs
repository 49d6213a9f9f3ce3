using Tan.Pattern;
using UnityEngine;

namespace Tan.UI
{
    /// <summary>
    /// An overlay shown while a purchase is processing.
    /// </summary>
    public class Loading : Singleton<Loading>
    {
        public GameObject overlay;

        protected Loading()
        {
        }

        public void Show()
        {
            overlay.SetActive(true);
        }

        public void Hide()
        {
            overlay.SetActive(false);
        }
    }
}
