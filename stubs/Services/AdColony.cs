// Stands in for the AdColony SDK (rewarded video, V4VC); no video is ever available.
using UnityEngine;

/// <summary>
/// Logs each call; a video result reaches OnV4VCResult only when a test raises it.
/// </summary>
public static class AdColony
{
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static event V4VCResultDelegate OnV4VCResult;

	public static string AppVersion;
	public static string AppId;
	public static string[] ZoneIds;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		Debug.Log("AdColony.Configure " + appVersion + " " + appId + " [" + string.Join(", ", zoneIds ?? new string[0]) + "]");
		AppVersion = appVersion;
		AppId = appId;
		ZoneIds = zoneIds;
	}

	public static bool IsV4VCAvailable()
	{
		return false;
	}

	public static void OfferV4VC(bool showPopup)
	{
		Debug.Log("AdColony.OfferV4VC " + showPopup);
	}

	/// <summary>
	/// Test hook: only a test's own call raises a video result.
	/// </summary>
	public static void RaiseV4VCResult(bool success, string name, int amount)
	{
		if (OnV4VCResult != null)
			OnV4VCResult(success, name, amount);
	}

	/// <summary>
	/// Test/host hook: drops the handlers and the configuration.
	/// </summary>
	public static void Reset()
	{
		OnV4VCResult = null;
		AppVersion = null;
		AppId = null;
		ZoneIds = null;
	}
}
