/*
 * A click handler that calls ShowAchievement on the shared Socials singleton.
 */
using UnityEngine;

namespace Tan.Third
{
	public class AchievementButton : MonoBehaviour 
	{
		public void OnClick()
		{
			Pattern.Singleton<Socials>.Instance.ShowAchievement();
		}
	}
}
