/*
 * Asks native iOS code whether music is playing. Every other platform gets false.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class OBJCPlugin
{
	/// <summary>
	/// "__Internal" binds to a symbol linked into the iOS app binary itself.
	/// </summary>
	[DllImport("__Internal")]
	private static extern bool _IsMusicPlaying();
	
	public static bool IsMusicPlaying() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return _IsMusicPlaying();
		} else {
			return false;
		}
		
	}
}
