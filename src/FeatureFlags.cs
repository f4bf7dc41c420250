using System;

/// <summary>
/// The state flags of the licence check that TrialManager sets and reads.
/// </summary>
public static class FeatureFlags
{
	public static bool LaunchPurchasePage;
	public static bool AppRegistered;
	public static bool AppEmailed;
	public static bool AppTrialSuccess;
	public static bool AppTrialEnded;
	public static bool AppKilled;
	public static bool AppSuccess;
	public static bool AppTryAgain;
	public static bool AppLicenceExpired;

	/// <summary>
	/// A number computed from every character of the text, so that other texts give other numbers.
	/// </summary>
	public static long ValueOf(string text)
	{
		long value = 17;
		foreach (char c in text)
		{
			value = (value * 31 + c) % 2147483647L;
		}
		return value;
	}
}
