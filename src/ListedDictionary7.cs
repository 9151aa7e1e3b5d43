/*
 * Serializable map from state name to FroggyObjectDataState, kept as parallel lists. FroggyPlayer
 * looks states up in it by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ListedDictionary7 { 
    int actItemIndex; 
    public List<string> keys; 
    public List<FroggyObjectDataState> values; 
    public ListedDictionary7() 
    { 
        keys = new List<string>(); 
        values = new List<FroggyObjectDataState>(); 
    } 
    public void JumpToFirstItem() 
    { 
        this.actItemIndex = 0; 
    }
    public FroggyObjectDataState GetNextItem() 
    { 
        if (this.actItemIndex >= this.values.Count) 
            return null; 
        else 
            return this.values[this.actItemIndex++]; 
    } 
 
    /// <summary>
    /// A name added twice keeps both entries, but lookups only ever see the first.
    /// </summary>
    public void Add(string key, FroggyObjectDataState value) 
    { 
        this.keys.Add(key); 
        this.values.Add(value); 
    } 
    /// <summary>
    /// Names match by exact, case-sensitive equality. An unknown name returns null, which
    /// FroggyPlayer avoids by testing ContainsKey first.
    /// </summary>
    public FroggyObjectDataState Get(string key) 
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
 
    /// <summary>
    /// Indexes follow insertion order, and out-of-range values throw.
    /// </summary>
    public string GetKey(int index) 
    { 
        return this.keys[index]; 
    } 
 
    public bool ContainsKey(string key) 
    { 
        return this.keys.Contains(key); 
    } 
 
    public void Clear() 
    { 
        this.keys.Clear(); 
        this.values.Clear(); 
    } 
}
