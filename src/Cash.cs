/*
 * A money pickup that adds its amount to both cash totals and logs it.
 */
using UnityEngine;

public class Cash : Money
{
	public override void Collect()
	{
		base.Collect();
		ScoreManager.Cash += amount;
		ScoreManager.CurrentCash += amount;
		Manager<AchievementManager>.Instance.LogCashCollected(amount);
	}
}
