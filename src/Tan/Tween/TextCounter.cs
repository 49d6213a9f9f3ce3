using UnityEngine;
using UnityEngine.UI;

namespace Tan.Tween
{
    /// <summary>
    /// Counts the Text beside it from one number to another.
    /// </summary>
    public class TextCounter : MonoBehaviour
    {
        private Text text;
        private int from;
        private int to;
        private float duration;
        private float time;
        private bool isCounting;

        void Awake()
        {
            text = GetComponent<Text>();
        }

        void Update()
        {
            if (!isCounting)
            {
                return;
            }

            time += Time.deltaTime;
            if (time >= duration)
            {
                isCounting = false;
                Set(to);
                return;
            }
            Set(Mathf.RoundToInt(Mathf.Lerp(from, to, time / duration)));
        }

        public void Set(int n)
        {
            text.text = n.ToString();
        }

        /// <summary>
        /// Ends exactly on to.
        /// </summary>
        public void Play(int from, int to, float duration)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            time = 0;
            isCounting = true;
            Set(from);
        }

        /// <summary>
        /// The text stays where it is.
        /// </summary>
        public void Stop()
        {
            isCounting = false;
        }
    }
}
