/*
 * Serializable int-to-BoneDynData map as parallel lists. KeyFrameData uses this type for its
 * per-frame bone data.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListedDictionary3 {
	int actItemIndex;
	public List<int> keys;
	public List<BoneDynData> values;
	
	public ListedDictionary3() 
	{
		keys = new List<int>();
		values = new List<BoneDynData>();
	}

	public void JumpToFirstItem()
	{
		this.actItemIndex = 0;
	}
	
	/// <summary>
	/// Returns values in insertion order from the cursor that JumpToFirstItem resets, and null once
	/// past the end.
	/// </summary>
	public BoneDynData GetNextItem() 
	{
		if (this.actItemIndex >= this.values.Count)
			return null;
		else
			return this.values[this.actItemIndex++];
	}

	/// <summary>
	/// There is no duplicate check. If key 4 is added twice, Get(4) returns the first value and
	/// GetCount is 2.
	/// </summary>
	public void Add(int key, BoneDynData value) 
	{
		this.keys.Add(key);
		this.values.Add(value);
	}
	public BoneDynData Get(int key) 
	{
		for (var i = 0; i < this.keys.Count; i++)
		{
			if(this.keys[i].Equals(key))
			{
				return this.values[i];
			}
		}
		return null;
	}
	
	public int GetCount()
	{
		return this.keys.Count;
	}
	
	public int GetKey(int index)
	{
		return this.keys[index];
	}

	public bool ContainsKey(int key)
	{
		return this.keys.Contains(key);
	}
	public void Clear()
	{
		this.keys.Clear();
		this.values.Clear();
	}
}
