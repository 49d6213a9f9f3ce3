/*
 * Each late frame, moves this object to where the two aim lines cross, at z zero.
 */
using UnityEngine;
using Zenject;

public class AimTracker : MonoBehaviour {

	[Inject(Id = "HorizontalAim")] AimLine horizontalAim;
	[Inject(Id = "VerticalAim")] AimLine verticalAim;

	/// <summary>
	/// LateUpdate reads the aim lines after they have moved for this frame.
	/// </summary>
	void LateUpdate () {
		transform.position = new Vector3(verticalAim.transform.position.x, horizontalAim.transform.position.y);
	}
}
