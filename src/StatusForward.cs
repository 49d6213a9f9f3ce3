/*
 * Forwards this object's enable and disable events to the assigned callbacks, and does nothing
 * while a callback is unset.
 */
using UnityEngine;

public class StatusForward : MonoBehaviour 
{
	public delegate void OnStatusEnable();
	/// <summary>
	/// Assigning with = replaces any earlier subscriber, whereas += adds another one.
	/// </summary>
	public OnStatusEnable onStatusEnable = null;

	public delegate void OnStatusDisable();
	public OnStatusDisable onStatusDisable = null;

	void OnEnable()
	{
		if (null != onStatusEnable) 
		{
			onStatusEnable();
		}
	}

	void OnDisable()
	{
		if (null != onStatusDisable) 
		{
			onStatusDisable();
		}
	}
}
