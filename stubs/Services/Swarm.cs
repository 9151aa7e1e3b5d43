// Stands in for the Swarm SDK (sign-in, store, user inventory); nobody can sign in and every purchase answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sign-in: init marks it initialised; it stays logged out unless a test says otherwise.
/// </summary>
public static class Swarm
{
	public static int AppId;
	public static string Auth;
	static bool initialized;
	static bool loggedIn;

	public static void init(int appId, string auth)
	{
		Debug.Log("Swarm.init " + appId);
		AppId = appId;
		Auth = auth;
		initialized = true;
	}

	public static bool isInitialized()
	{
		return initialized;
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static bool isEnabled()
	{
		return loggedIn;
	}

	public static void showLogin()
	{
		Debug.Log("Swarm.showLogin");
	}

	/// <summary>
	/// Test hook: only a test's own call logs a user in.
	/// </summary>
	public static void SetLoggedIn(bool value)
	{
		loggedIn = value;
	}

	/// <summary>
	/// Test/host hook: back to not initialised and logged out.
	/// </summary>
	public static void Reset()
	{
		AppId = 0;
		Auth = null;
		initialized = false;
		loggedIn = false;
	}
}

/// <summary>
/// Keeps the login listeners; a login status reaches them only when a test raises it.
/// </summary>
public static class SwarmLoginManager
{
	public delegate void LoginStatusDelegate(int status);

	static readonly List<LoginStatusDelegate> listeners = new List<LoginStatusDelegate>();

	public static void addLoginListener(LoginStatusDelegate listener)
	{
		Debug.Log("SwarmLoginManager.addLoginListener");
		listeners.Add(listener);
	}

	/// <summary>
	/// Test hook: calls every listener with the status.
	/// </summary>
	public static void RaiseLoginStatus(int status)
	{
		foreach (LoginStatusDelegate listener in listeners.ToArray())
			listener(status);
	}

	/// <summary>
	/// Test/host hook: drops the listeners.
	/// </summary>
	public static void Reset()
	{
		listeners.Clear();
	}
}

/// <summary>
/// The store: a purchase answers unpaid (PURCHASE_FAILED) and grants nothing.
/// </summary>
public static class SwarmStore
{
	public enum CoinProvider { NONE = 0, AMAZON = 1, GOOGLE_PLAY = 2 }

	public const int PURCHASE_FAILED = 0;

	public static readonly List<CoinProvider> CoinProviders = new List<CoinProvider>();
	public static readonly List<int> RequestedListings = new List<int>();

	public static void addCoinProvider(CoinProvider provider)
	{
		Debug.Log("SwarmStore.addCoinProvider " + provider);
		CoinProviders.Add(provider);
	}

	public static void purchaseItemListing(int listingId, Action<int> callback)
	{
		Debug.Log("SwarmStore.purchaseItemListing " + listingId + ": not paid");
		RequestedListings.Add(listingId);
		if (callback != null)
			callback(PURCHASE_FAILED);
	}

	/// <summary>
	/// Test/host hook: forgets the providers and the requests.
	/// </summary>
	public static void Reset()
	{
		CoinProviders.Clear();
		RequestedListings.Clear();
	}
}

/// <summary>
/// The user's inventory: empty unless a test puts items in.
/// </summary>
public static class SwarmUserInventory
{
	static readonly Dictionary<int, int> quantities = new Dictionary<int, int>();

	public static void getItemQuantity(int itemId, Action<int> callback)
	{
		int quantity;
		quantities.TryGetValue(itemId, out quantity);
		Debug.Log("SwarmUserInventory.getItemQuantity " + itemId + ": " + quantity);
		if (callback != null)
			callback(quantity);
	}

	public static void consumeItem(int itemId)
	{
		Debug.Log("SwarmUserInventory.consumeItem " + itemId);
		int quantity;
		if (quantities.TryGetValue(itemId, out quantity) && quantity > 0)
			quantities[itemId] = quantity - 1;
	}

	/// <summary>
	/// Test hook: only a test's own call may put an item in the inventory.
	/// </summary>
	public static void AddItem(int itemId, int quantity)
	{
		int held;
		quantities.TryGetValue(itemId, out held);
		quantities[itemId] = held + quantity;
	}

	/// <summary>
	/// Test/host hook: empties the inventory.
	/// </summary>
	public static void Reset()
	{
		quantities.Clear();
	}
}
