/*
 * Serializable int-to-SpriteData map stored as two public parallel lists. They stay aligned only
 * if entries are added through Add.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ListedDictionary4 { 
	int actItemIndex; 
    public List<int> keys; 
    public List<SpriteData> values; 
    public ListedDictionary4() 
    { 
        keys = new List<int>(); 
        values = new List<SpriteData>(); 
    } 
    public void JumpToFirstItem() 
    { 
        this.actItemIndex = 0; 
    }
    /// <summary>
    /// Returns the value at the cursor and advances it. Past the end it returns null and leaves the
    /// cursor where it is.
    /// </summary>
    public SpriteData GetNextItem() 
    { 
        if (this.actItemIndex >= this.values.Count) 
            return null; 
        else 
            return this.values[this.actItemIndex++]; 
    } 
 
    public void Add(int key, SpriteData value) 
    { 
        this.keys.Add(key); 
        this.values.Add(value); 
    }
	 
    /// <summary>
    /// Keys are scanned from the start, so cost grows with the count and the first matching key
    /// wins.
    /// </summary>
    public SpriteData Get(int key) 
    { 
        for (var i = 0; i < this.keys.Count; i++)
        { 
            if (this.keys[i].Equals(key)) 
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
 
    /// <summary>
    /// Empties both lists but keeps the cursor, so call JumpToFirstItem before iterating again.
    /// </summary>
    public void Clear() 
    { 
        this.keys.Clear(); 
        this.values.Clear(); 
    } 
}
