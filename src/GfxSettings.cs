/*
 * Lazily created singleton that describes the screen in a virtual space 640 units high, guesses a
 * device type from the aspect ratio, and moves object trees between layers.
 */
using UnityEngine;

public class GfxSettings {
	private static GfxSettings instance;
	public enum eVersionType
	{
		iPhone,
		iPad,
		iPhone5
	}		
	
	public eVersionType GetVersion()
	{
		// An aspect above 1.5 counts as iPhone5, as with 1136x640 (1.775); 960x640, exactly 1.5,
		// falls through.
		if ((float)Screen.width/Screen.height > 1.5f){
			return eVersionType.iPhone5;
		}
		return eVersionType.iPhone;
	}	
	
	public enum eTextureDetail
	{
		Quater,
		Half,
		Full,
	}	
	
	public eTextureDetail GetTextureDetail()
	{
		return eTextureDetail.Full;
	}

	/// <summary>
	/// Scales the width so the height becomes 640; 1024x768 gives 853.
	/// </summary>
	public Vector2 ScreenSize(){
		return new Vector2((int)((640f/Screen.height) * Screen.width),640);
	}
	
	public int GetScreenWidth(){
		return (int)((640.0f/Screen.height) * Screen.width);
	}
	
	public int GetScreenHeight(){
		return 640;
	}
	
	public static GfxSettings Instance()
	{
		if (instance == null)
		{
			instance = new GfxSettings();
		}
		return instance;
	}	
	
	public void ChangeLayersRecursively(Transform trans, string name)
	{
		trans.gameObject.layer = LayerMask.NameToLayer(name);
		foreach(Transform child in trans)
		{
	        child.gameObject.layer = LayerMask.NameToLayer(name);
			ChangeLayersRecursively(child, name);
	    }				
	}
}
