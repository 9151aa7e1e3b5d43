/*
 * Read-only record of one user item, fixed at construction. Use is a coroutine: it posts the item
 * id together with the API key, auth token and user id to the use_item endpoint.
 */
using UnityEngine;
using System.Collections;

[NotRenamed]
public class KongregateItem {
	
	private int _id;
	private string _identifier;
	private string _data;
	private int _remaining_uses;
	
	[NotRenamed]
	public KongregateItem(int id, string identifier, string data, int remaining_uses)
	{
		_id = id;
		_identifier = identifier;
		_data = data;
		_remaining_uses = remaining_uses;
	}
	
	[NotRenamed]
	public int GetId()
	{
		return _id;
	}
	
	[NotRenamed]
	public string GetIdentifier()
	{
		return _identifier;
	}
	
	[NotRenamed]
	public int GetRemainingUses()
	{
		return _remaining_uses;
	}
	
	[NotRenamed]
	public string GetData()
	{
		return _data;
	}
	
	[NotRenamed]
	public IEnumerator Use()
	{
		WWWForm form = new WWWForm();
		form.AddField("api_key", KongregateAPIManager.API_KEY);
		form.AddField("game_auth_token", KongregateAPI.GetGameAuthToken());
		form.AddField("user_id", KongregateAPI.GetUserId());
		form.AddField("id", _id);
		
		WWW www = new WWW("https://www.kongregate.com/api/use_item.json", form);
		// Yielding the WWW suspends the coroutine until the request finishes; the response is
		// never read, so success or failure is not reported.
		yield return www;
	}
}
