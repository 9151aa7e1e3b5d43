/*
 * Static entry points for Kongregate platform calls. Here every void method returns without
 * acting, the three string getters return an empty string and IsGuest returns false. Callers
 * therefore get no user, token, dialog or purchase activity from this class, and no result arrives
 * through KongregateAPIManager from these calls.
 */
using UnityEngine;
using System;

[NotConverted]
[NotRenamed]
public class KongregateAPI {

	[NotRenamed]
	public static void Init()
	{
	}

	[NotRenamed]
	public static void ShowRegistrationBox()
	{
	}
	
	[NotRenamed]
	public static String GetGameAuthToken()
	{
		// KongregateItem.Use posts this value as game_auth_token, so its form carries an empty
		// token.
		return string.Empty;
	}
	
	[NotRenamed]
	public static String GetUserName()
	{
		return string.Empty;
	}
	
	[NotRenamed]
	public static String GetUserId()
	{
		return string.Empty;
	}
	
	[NotRenamed]
	public static bool IsGuest()
	{
		return false;
	}
	
	[NotRenamed]
	public static void PurchaseItems(String[] items)
	{
	}
	
	[NotRenamed]
	public static void RequestUserItemList(String username)
	{
	}
	
	
	[NotRenamed]
	public static void ResizeGame(int x, int y)
	{
	}
	
	
	[NotRenamed]
	public static void ShowFeedPostBox(String content)
	{
	}
	
	[NotRenamed]
	public static void ShowKredPurchaseDialog(String method)
	{
	}
	
	[NotRenamed]
	public static void ShowInvitationBox(String content, String filter)
	{
	}
	
	[NotRenamed]
	public static void ShowShoutBox(String msg)
	{
	}
	
	[NotRenamed]
	public static void ShowSignInBox()
	{
	}
	
	
	[NotRenamed]
	public static void SubmitScore(String boardName, int score)
	{
	}
}
