/*
 * Holds the API key and one delegate per Kongregate event. Each API_ handler invokes its delegate
 * only when something has subscribed, then logs the outcome to the Unity console.
 */
using UnityEngine;

[NotRenamed]
public static class KongregateAPIManager {
	
	/// <summary>
	/// Read by KongregateItem.Use as the api_key form field.
	/// </summary>
	public static string API_KEY = "YOUR_API_KEY";
	
	public static System.Action OnInitialized;
	public static System.Action<string [], bool> OnPurchaseResult;
	public static System.Action<KongregateItem [], bool> OnListUserItems;
	
	[NotRenamed]
	public static void API_OnInitialized()
	{
		if (OnInitialized != null)
			OnInitialized();
		
		Debug.Log("K_API: Initialized");
	}
	
	[NotRenamed]
	public static void API_OnPurchaseResult(string [] items, bool succes)
	{
		if (OnPurchaseResult != null)
			OnPurchaseResult(items, succes);
		
		// items is read here and in the loop whatever the delegate did, so a null array throws
		// after any subscriber has run.
		Debug.Log("K_API: Purchase Result: " + items.Length + " : " + succes);
		foreach(string item in items)
			Debug.Log("Item: " + item);
	}
	
	[NotRenamed]
	public static void API_OnListUserItems(KongregateItem [] items, bool succes)
	{
		if (OnListUserItems != null)
			OnListUserItems(items, succes);
		
		Debug.Log("K_API: List User Items: " + items.Length + " : " + succes);
		foreach(KongregateItem item in items)
			Debug.Log("Item: " + item.GetId());
	}
}
