/*
 * Mirrors the grandparent Timer's minute changes into a PositiveIntTextAggregator; the Timer must
 * sit exactly two levels up, or Awake throws.
 */
using Tan.Scheduler;
using Tan.UI;
using UnityEngine;

public class ReloadMinute : MonoBehaviour
{
    private PositiveIntTextAggregator textAggregator;

    private void Awake()
    {
        textAggregator = GetComponent<PositiveIntTextAggregator>();
        transform.parent.parent.GetComponent<Timer>().onChangeMinute += OnChangeMinute;
    }

    private void OnChangeMinute(int minute)
    {
        textAggregator.Text = minute;
    }
}
