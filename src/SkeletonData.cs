/*
 * Serializable skeleton with a fixed bone list and animation clips, both starting empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SkeletonData
{
	public List<BoneFixData> bones = new List<BoneFixData>();
	public List<AnimationData> animations = new List<AnimationData>();
}
