using DG.Tweening;
using UnityEngine;

namespace Tan.UI
{
    /// <summary>
    /// Draws attention to an icon with a light pulse until StopNotify.
    /// </summary>
    public class Notification : MonoBehaviour
    {
        public void NotifyWeak()
        {
            transform.DOKill();
            transform.localScale = Vector3.one;
            transform.DOScale(1.15f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        public void StopNotify()
        {
            transform.DOKill();
            transform.localScale = Vector3.one;
        }
    }
}
