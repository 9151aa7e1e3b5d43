/*
 * Serializable named object state with an id, default and passable flags, and the animations to
 * play. New states are named "Default State". The nested class holds visibility interval and
 * duration bounds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class FroggyObjectDataState
{
    public int Id;
    public string Name;
    public bool IsDefault;
    public bool IsPassable;
    public List<string> Animations;
	public static string DEFAULT_NAME = "Default State";

	public FroggyObjectDataState()
	{
		Name = DEFAULT_NAME;
	}
	
	public class TerrainObjectStateVisibility
    {
      public bool IsEnabled { get; set; }
      public int MinInterval { get; set; }
      public int MaxInterval { get; set; }
      public int MinDuration { get; set; }
      public int MaxDuration { get; set; }
    }
	
}
