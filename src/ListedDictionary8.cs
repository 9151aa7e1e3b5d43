/*
 * Serializable string-to-Rect map as parallel lists. Because Rect is a value type, misses return
 * new Rect() rather than null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ListedDictionary8 { 
	int actItemIndex;
    public List<string> keys; 
    public List<Rect> values; 
 
    public ListedDictionary8() 
    { 
        keys = new List<string>(); 
        values = new List<Rect>(); 
    } 
    public void JumpToFirstItem() 
    { 
        this.actItemIndex = 0; 
    }
	
    /// <summary>
    /// Past the end this returns new Rect(), which cannot be told apart from a stored zero Rect.
    /// </summary>
    public Rect GetNextItem() 
    { 
        if (this.actItemIndex >= this.values.Count) 
            return new Rect(); 
        else 
            return this.values[this.actItemIndex++]; 
    }
	
    public void Add(string key, Rect value) 
    { 
        this.keys.Add(key); 
        this.values.Add(value); 
    }
	
    /// <summary>
    /// A missing key also returns new Rect(), so call ContainsKey when absence matters.
    /// </summary>
    public Rect Get(string key) 
    { 
        for (var i = 0; i < this.keys.Count; i++)
        { 
            if (this.keys[i].Equals(key)) 
            { 
                return this.values[i]; 
            } 
        } 
        return new Rect(); 
    } 
 
    public int GetCount() 
    { 
        return this.keys.Count; 
    }
	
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
