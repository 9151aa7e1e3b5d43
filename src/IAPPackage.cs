/*
 * Describes the coin packs offered in the shop and credits purchases to the save data. Each
 * IAPPackage fills IAP_ID and ITEM_ID from its eIDs in the constructor, using switch tables.
 * CheckInventory asks SwarmUserInventory for the quantity of each pack item and passes each count
 * to ConsumeItem. ConsumeItem consumes every unit, adds coins or upgrades everything, refreshes
 * the shop screens and sends analytics events. OnV4VCResult credits video rewards separately.
 */
using System.Collections.Generic;
using UnityEngine;

public class IAPPackage
{
	public enum eIDs
	{
		facebook,
		watchVideo,
		smallPack,
		normalPack,
		bigPack,
		giantPack,
		upgradePack = 6
	}
	
	public eIDs ID;
	public string Name;
	public int CashPlus;
	public float RealValue;
	public int ITEM_ID;
	public int IAP_ID;
	
	public IAPPackage(eIDs id, string name, int cashPlus, float realValue)
	{
		ID = id;
		Name = name;
		CashPlus = cashPlus;
		RealValue = realValue;
		IAP_ID = GetSwarmIAP_ID();
		ITEM_ID = GetSwarmItem_ID();
	}
	
	/// <summary>
	/// Returns a new array on each read.
	/// </summary>
	public static string[] iapProducts
	{
		get
		{
			return new string[]{"FS_PACK_1", "FS_PACK_2", "FS_PACK_3", "FS_PACK_4", "FS_UPGRADE_ALL"};
		}
	}
	
	/// <summary>
	/// The list is rebuilt on every read, so each call creates new package objects. The facebook
	/// and watchVideo entries have no store item, so their IDs are 0.
	/// </summary>
	public static List<IAPPackage> iapPackages
	{
		get
		{
			List<IAPPackage> list = new List<IAPPackage>();
			list.Add(new IAPPackage(eIDs.facebook,	"Like us for\nfree coins",		1000,		0.00f));
			list.Add(new IAPPackage(eIDs.watchVideo,	"Watch video for\nfree coins",	0,	0.00f));
			list.Add(new IAPPackage(eIDs.smallPack,	"Small pack",		10000,		0.99f));
			list.Add(new IAPPackage(eIDs.normalPack,	"Normal pack",		20000,		1.99f));
			list.Add(new IAPPackage(eIDs.bigPack,		"Big pack",			50000,		3.99f));
			list.Add(new IAPPackage(eIDs.giantPack,	"Giant pack",		120000,		7.99f));
			return list;
		}
	}
	
	private string GetIAP_ID()
	{
		switch(ID)
		{
			case eIDs.smallPack: 	return "FS_PACK_1";
			case eIDs.normalPack: 	return "FS_PACK_2";
			case eIDs.bigPack: 	return "FS_PACK_3";
			case eIDs.giantPack: 	return "FS_PACK_4";
			case eIDs.upgradePack: return "FS_UPGRADE_ALL";
		}
		
		return null;
	}
	
	/// <summary>
	/// IDs without a store item fall through to 0.
	/// </summary>
	public int GetSwarmIAP_ID()
	{
		switch(ID)
		{
			case eIDs.smallPack: 	return 1047;
			case eIDs.normalPack: 	return 1007;
			case eIDs.bigPack: 	return 1009;
			case eIDs.giantPack: 	return 1011;
			case eIDs.upgradePack: return 1013;
		}
		
		return 0;
	}
	
	private int GetSwarmItem_ID()
	{
		switch(ID)
		{
			case eIDs.smallPack: 	return 929;
			case eIDs.normalPack: 	return 931;
			case eIDs.bigPack: 	return 933;
			case eIDs.giantPack: 	return 935;
			case eIDs.upgradePack: return 937;
		}
		
		return 0;
	}

	/// <summary>
	/// Does a linear search over a freshly built list and returns the first package with that item
	/// ID, or null when none matches.
	/// </summary>
	public static IAPPackage GetIAPPackageBySwarmID(int ITEM_ID)
	{
		foreach(IAPPackage p in iapPackages)
		{
			if(p.ITEM_ID == ITEM_ID)
				return p;
		}

		return null;
	}
	
	public static void OnV4VCResult(bool success, string name, int amount)
	{
		if(success)
		{
			// The reward amount is scaled by 100, so an amount of 5 adds 500 coins.
			Gamelogic.Me.saveData.Cash += amount*100;
			
			Debug.LogWarning("V4VC SUCCESS: " + amount.ToString() + " " + name);
			GUIPopUpLayer.Instance.ReInitUpgrade();
			GUIPopUpLayer.Instance.RefreshIAP_Screen();
		}
		else
		{
			Debug.LogWarning("V4VC FAILED!");
		}
	}
	
	public static void CheckInventory(int i){
		Debug.LogWarning("checkinventory");
		// An argument of 0 skips all inventory queries.
		if(i == 0 ){
			return;
		}
		
		SwarmUserInventory.getItemQuantity(929,(val)=>{
			ConsumeItem(929,val);
		});
		
		SwarmUserInventory.getItemQuantity(931,(val)=>{
			ConsumeItem(931,val);
		});
		
		SwarmUserInventory.getItemQuantity(933,(val)=>{
			ConsumeItem(933,val);
		});
		
		SwarmUserInventory.getItemQuantity(935,(val)=>{
			ConsumeItem(935,val);
		});
		
		SwarmUserInventory.getItemQuantity(937,(val)=>{
			ConsumeItem(937,val);
		});
	}
	
	public static void ConsumeItem(int itemId, int count){
		Debug.LogWarning(itemId+":"+count);
		// Works once per unit: each unit is consumed and credited separately, and the screens
		// refresh each time, so a count of 2 for the small pack adds 20000 coins.
		for(int i=0; i < count; i++){
			SwarmUserInventory.consumeItem(itemId);
			IAPPackage iap = GetIAPPackageBySwarmID(itemId);
			if(iap != null)
			{
				switch(iap.ID)
				{
					case eIDs.smallPack:
					case eIDs.normalPack:
					case eIDs.bigPack:
					case eIDs.giantPack:
						Gamelogic.Me.saveData.Cash += iap.CashPlus;
						break;
					
					case eIDs.upgradePack:
						Gamelogic.Me.UpgradeAll();
						break;
				}
				
				GUIPopUpLayer.Instance.ReInitUpgrade();
				GUIPopUpLayer.Instance.RefreshIAP_Screen();
				
				GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.iapScreen, GoogleAnalytics.eGAEventCategories.iap, GoogleAnalytics.eGAEventActions.iap_bought_coin, iap.IAP_ID.ToString(), iap.CashPlus);
				
				// The user_ispaid event goes out only for the first credited purchase, because the
				// flag is set just after.
				if(!Gamelogic.Me.saveData.IsPaidUser)
				{
					GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.iapScreen, GoogleAnalytics.eGAEventCategories.user, GoogleAnalytics.eGAEventActions.user_ispaid);
				}
				
				Gamelogic.Me.saveData.IsPaidUser = true;
			}
			
		}
	}
}
