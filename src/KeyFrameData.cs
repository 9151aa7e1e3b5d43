/*
 * Frame number plus an int-keyed BoneDynData map; Dispose clears the map and drops it.
 */
using UnityEngine;
using System;


[Serializable]
public class KeyFrameData
{
	public int frame;
	public ListedDictionary3 boneData;
	
	public void Dispose() {
		boneData.Clear();
		boneData = null;
	}
}
