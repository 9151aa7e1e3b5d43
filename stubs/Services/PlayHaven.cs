// Stands in for the PlayHaven SDK (ads, the more-games badge); no request reaches a server.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logs badge requests; a badge update reaches OnBadgeUpdate only when a test raises it.
/// </summary>
public class PlayHavenManager
{
	public delegate void BadgeUpdateHandler(int requestId, string badge);

	public static readonly PlayHavenManager instance = new PlayHavenManager();

	public event BadgeUpdateHandler OnBadgeUpdate;

	public int BadgeRequests;

	public void BadgeRequest()
	{
		Debug.Log("PlayHavenManager.BadgeRequest");
		BadgeRequests++;
	}

	/// <summary>
	/// Test hook: only a test's own call delivers a badge.
	/// </summary>
	public void RaiseBadgeUpdate(int requestId, string badge)
	{
		if (OnBadgeUpdate != null)
			OnBadgeUpdate(requestId, badge);
	}

	/// <summary>
	/// Test/host hook: drops the handlers and the count.
	/// </summary>
	public static void Reset()
	{
		instance.OnBadgeUpdate = null;
		instance.BadgeRequests = 0;
	}
}

/// <summary>
/// Content requests (more games); each is logged and kept.
/// </summary>
public static class PlayHavenBinding
{
	public enum RequestType { MORE_GAMES }

	public static readonly List<(RequestType type, string placement)> SentRequests = new List<(RequestType, string)>();

	public static void SendRequest(RequestType type, string placement)
	{
		Debug.Log("PlayHavenBinding.SendRequest " + type + " " + placement);
		SentRequests.Add((type, placement));
	}

	/// <summary>
	/// Test/host hook: forgets the requests.
	/// </summary>
	public static void Reset()
	{
		SentRequests.Clear();
	}
}
