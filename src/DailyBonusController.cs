using System;

/// <summary>
/// Daily bonus run: one reward a day for seven days in a row. continousLoginDays is the number of
/// days claimed in the current run, so it is also the index of today's reward. A claim on the day
/// after the last claim continues the run; a missed day or a finished week starts a new run.
/// The date comes from Platform.GetServerTimeForDailyBonus (this machine's clock); the run is
/// saved by GlobalDataFile.
/// </summary>
public class DailyBonusController
{
	public const int BONUS_DAYS = 7;

	public int continousLoginDays;

	// Day of the last claim; MinValue when nothing was claimed yet.
	public DateTime lastClaimDate = DateTime.MinValue;

	// Today as the platform reported it; no bonus is due before the date is known.
	public bool hasServerTime;
	public DateTime today;

	public void SetServerTime(DateTime now)
	{
		today = now.Date;
		hasServerTime = true;
		CheckRun();
	}

	public void SetSavedState(int days, DateTime lastClaim)
	{
		continousLoginDays = Math.Max(0, Math.Min(days, BONUS_DAYS));
		lastClaimDate = lastClaim.Date;
		CheckRun();
	}

	public bool NeedShowDailyBonus()
	{
		if (!hasServerTime)
			return false;

		CheckRun();
		return lastClaimDate < today && continousLoginDays < BONUS_DAYS;
	}

	/// <summary>
	/// Called after today's reward is claimed: counts the day and saves the run.
	/// </summary>
	public void SetContinousLoginDays()
	{
		if (!hasServerTime)
			return;

		lastClaimDate = today;
		continousLoginDays++;
		GlobalDataFile.SaveData();
	}

	private void CheckRun()
	{
		if (!hasServerTime)
			return;

		// Claimed today (or the clock went back): nothing changes until a later day.
		if (lastClaimDate >= today)
			return;

		// Last claim yesterday with days left in the week: the run goes on.
		if (lastClaimDate == today.AddDays(-1) && continousLoginDays < BONUS_DAYS)
			return;

		continousLoginDays = 0;
	}
}
