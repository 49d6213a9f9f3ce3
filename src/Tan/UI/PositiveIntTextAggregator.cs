using UnityEngine;

namespace Tan.UI
{
    /// <summary>
    /// Shows an int on the Text beside it, never below 0.
    /// </summary>
    public class PositiveIntTextAggregator : MonoBehaviour
    {
        private int value;

        public int Text
        {
            get { return value; }
            set
            {
                this.value = value;
                GetComponent<UnityEngine.UI.Text>().text = Mathf.Max(0, value).ToString();
            }
        }
    }
}
