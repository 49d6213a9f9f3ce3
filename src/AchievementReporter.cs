/*
 * On play end, reports the achievement whose entry matches the current stage with progress 100,
 * but only while that stage is not yet recorded as cleared.
 */
using Tan.Pattern;
using Tan.Third;
using UnityEngine;
public class AchievementReporter : GameBehaviour
{
	/// <summary>
	/// Each entry pairs an achievement name with a stage ID; IndexOf returns the first match.
	/// </summary>
	public Achievement[] report;

	[System.Serializable]
	public struct Achievement { public string name; public int stage; }

	protected override void OnPlayEnd()
	{
		if (stageSaver.IsClearStage(stageSaver.SavedCurrentStageID))
			return;

		int reportIdx = IndexOf(stageSaver.SavedCurrentStageID);
		if (reportIdx == -1)
			return;

		Singleton<Socials>.Instance.ReportAchievement(report[reportIdx].name, 100);
	}

	private int IndexOf(int stage)
	{
		for (int i = 0; i < report.Length; i++)
		{
			if (stage == report[i].stage)
				return i;
		}

		return -1;
	}
}
