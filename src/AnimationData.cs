/*
 * Serializable animation clip holding a name, frame count, keyframe list, FPS and loop flag, and
 * able to dispose its keyframes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AnimationData
{
    public string Name;
    public int Frames;
    public List<KeyFrameData> KeyFrames;
    public int FPS;
    public bool Loop;
	
	/// <summary>
	/// New clips default to 30 frames at 15 FPS, looping, so one cycle lasts two seconds.
	/// </summary>
	public AnimationData(string name)
	{
		Name = name;
		Frames = 30;
		KeyFrames = new List<KeyFrameData>();
		FPS = 15;
		Loop = true;
	}
	
	public override string ToString()
    {
        return Name;
    }
	
	/// <summary>
	/// Null keyframes are skipped.
	/// </summary>
	public void Dispose() 
	{
		Name = null;
		for(int i = 0; i < KeyFrames.Count; i++)
		{
			if(KeyFrames[i] != null)
				KeyFrames[i].Dispose();
		}
		KeyFrames.Clear();
	}
}
