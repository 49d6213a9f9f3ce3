using UnityEngine;

namespace Tan.UI
{
    /// <summary>
    /// Shows an int on the Text beside it, never below 0.
    /// </summary>
    public class PositiveIntTextAggregator : MonoBehaviour
    {
        public int Text
        {
            set
            {
                GetComponent<UnityEngine.UI.Text>().text = Mathf.Max(0, value).ToString();
            }
        }
    }
}
