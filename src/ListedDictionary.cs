/*
 * Generic map kept as parallel key and value lists in insertion order, with linear lookups and a
 * forward cursor over the values.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListedDictionary<K, V> {
	int actItemIndex;
	public List<K> keys;
	public List<V> values;
	
	public ListedDictionary() 
	{
		keys = new List<K>();
		values = new List<V>();
	}

	public void JumpToFirstItem()
	{
		this.actItemIndex = 0;
	}
	
	/// <summary>
	/// Returns default(V) past the end. Add and Clear do not move the cursor, so call
	/// JumpToFirstItem before each walk.
	/// </summary>
	public V GetNextItem() 
	{
		if (this.actItemIndex >= this.values.Count)
			return default(V);
		else
			return this.values[this.actItemIndex++];
	}

	/// <summary>
	/// Duplicate keys are accepted. Get returns the first value for such a key, and GetCount counts
	/// every copy.
	/// </summary>
	public void Add(K key, V value) 
	{
		this.keys.Add(key);
		this.values.Add(value);
	}
	public V Get(K key) 
	{
		for (var i = 0; i < this.keys.Count; i++)
		{
			if(this.keys[i].Equals(key))
			{
				return this.values[i];
			}
		}
		return default(V);
	}
	
	public int GetCount()
	{
		return this.keys.Count;
	}
	
	public K GetKey(int index)
	{
		return this.keys[index];
	}

	public bool ContainsKey(K key)
	{
		return this.keys.Contains(key);
	}
	public void Clear()
	{
		this.keys.Clear();
		this.values.Clear();
	}
}
