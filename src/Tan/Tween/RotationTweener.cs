using UnityEngine;

namespace Tan.Tween
{
    /// <summary>
    /// Spins its transform around z at speed degrees per second from OnEnable until Stop.
    /// </summary>
    public class RotationTweener : MonoBehaviour
    {
        public float speed = 90;

        private bool isSpinning;

        void OnEnable()
        {
            isSpinning = true;
        }

        void Update()
        {
            if (isSpinning)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, speed * Time.deltaTime);
            }
        }

        public void Stop()
        {
            isSpinning = false;
        }
    }
}
