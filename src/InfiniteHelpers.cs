using UnityEngine;

public static class InfiniteHelpers
{
	/// <summary>
	/// Hours that must pass after a free summon before the next one.
	/// </summary>
	private const int freeSummonHours = 24;

	/// <summary>
	/// The first summon is free; after that, one more each freeSummonHours of local time from the
	/// last free one, which ShrineShop records.
	/// </summary>
	public static bool IsFreeSummonAvailable()
	{
		System.Nullable<System.DateTime> previousGiftTime = InfiniteDataManager.GetPreviousFreeGiftTime();
		if (!previousGiftTime.HasValue)
			return true;

		System.TimeSpan timeSpan = System.DateTime.Now.Subtract(previousGiftTime.Value);
		return timeSpan.TotalHours >= freeSummonHours;
	}
}
