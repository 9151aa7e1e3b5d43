/*
 * Builds a skeleton from its own SkeletonData and gives every bone except id 1 a BoneSprite
 * created from planePrefab. UpdateTriads hides all sprites and bones; when forced, it then shows
 * those whose triad matches dataState, using the public States and Triads. Each LateUpdate
 * advances the skeleton, unflipped, only when it reports NeedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FroggySkeleton : MonoBehaviour
{

	public Transform planePrefab;
	
	public Dictionary<string, SkeletonDataState> States = new Dictionary<string, SkeletonDataState>();
	public List<SkeletonTriad> Triads = new List<SkeletonTriad>();
	
	// dynamical
	
	private FroggyAtlas atlas;
	private SkeletonData skeletonData = new SkeletonData();
	private Skeleton skeleton;
	private List<BoneSprite> boneSprites = new List<BoneSprite>();
	public SkeletonDataState dataState;
	
	private bool isDisposed = false;
	
	/// <summary>
	/// Reparents each sprite under its bone's object with zero local rotation and position.
	/// CreateBoneObjects must have run first.
	/// </summary>
	public void SetBonePlaneParents()
	{
		foreach(BoneSprite bsprite in boneSprites)
		{
			if (bsprite == null)
				continue;
			
			Skeleton.Bone bone = skeleton.GetBone(bsprite.boneID);
			if (bone == null) continue;
			
			bsprite.transform.parent = bone.boneObject.transform;
			bsprite.transform.localEulerAngles = Vector3.zero;
			bsprite.transform.localPosition = Vector3.zero;
		}
	}
	
	
	void Start()
	{
		Init();
	}
	
	public void Init()
	{
		LoadSkeleton();
	}
	
	void LateUpdate()
	{
		EntityUpdate();
	}
	
	private void EntityStart()
	{	
		skeleton.Update(false);
	}
	
	private void EntityUpdate()
	{
		if (skeleton != null && skeleton.NeedUpdate())
			skeleton.Update(false);
	}
	
	/// <summary>
	/// Clears the sprite list, disposes the skeleton, then deactivates and destroys this game
	/// object.
	/// </summary>
	private void Dispose()
	{
		if (isDisposed)
			return;
		
		boneSprites.Clear();
		skeleton.Dispose();
		skeleton = null;
		gameObject.active = false;
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Sprites are created and sorted by bone id first. Animations are then simulated and bone
	/// objects created, because SetBonePlaneParents reads bone.boneObject. Finally
	/// UpdateTriads(true) shows the sprites for dataState.
	/// </summary>
	private void LoadSkeleton()
	{
		skeleton = new Skeleton(skeletonData, 1);
		skeleton.objName = name;
		List<Skeleton.Bone> bones = skeleton.GetBones();
		
		foreach(Skeleton.Bone bone in bones)
		{
			if (bone.fixData.Id == 1)
				continue;	// FIRST HARDCORE
			
			BoneSprite boneSprite = CreateBoneSprite();
			boneSprite.transform.parent = transform;
			boneSprite.boneID = bone.fixData.Id;
			
			boneSprites.Add(boneSprite);
		}
		
		boneSprites.Sort(delegate(BoneSprite p1, BoneSprite p2)
		{
			return p1.boneID.CompareTo(p2.boneID);
		});
		
		// set planes parents
		skeleton.SimulateAnimations();
		skeleton.CreateBoneObjects(transform.gameObject);
		SetBonePlaneParents();

        UpdateTriads(true);
	}
	
	/// <summary>
	/// Instantiates planePrefab, adds a BoneSprite to it and initializes that sprite with this
	/// object's atlas field.
	/// </summary>
	private BoneSprite CreateBoneSprite()
	{
		Transform plane = Instantiate(planePrefab) as Transform;
		plane.gameObject.AddComponent<BoneSprite>();
		BoneSprite sprite = plane.gameObject.GetComponent<BoneSprite>();
        sprite.Init(atlas);

        return sprite;
	}
	
	/// <summary>
	/// Returns the first sprite with that bone id, or null.
	/// </summary>
	public BoneSprite GetBoneSpriteByBoneID(int boneID)
	{
		return boneSprites.Find(delegate (BoneSprite e) { return e.boneID == boneID; });
	}

    public void PlayAnimation(string name, SimulatedAnimation.dOnFinished onFinished)
    {
        if (skeleton != null)
            skeleton.Play(name, onFinished);
    }

    public void StopAnimation()
    {
        if (skeleton != null)
            skeleton.Pause();
    }
	
	/// <summary>
	/// With forced false this only hides everything. A sprite is replaced only when its id differs
	/// from the triad's, and new sprites start unflipped. dataState must be non-null when forced is
	/// true and Triads is non-empty.
	/// </summary>
	public void UpdateTriads(bool forced)
	{
		// desactivate bones and sprites
		foreach(BoneSprite bsprite in boneSprites)
		{
			if (bsprite == null)
				continue;
			
			Skeleton.Bone bone = skeleton.GetBone(bsprite.boneID);
			bsprite.gameObject.active = false;
			bone.active = false;
		}
		
		if (!forced) return;
		
		foreach(SkeletonTriad triad in Triads)
		{
			if (triad.StateId == dataState.Id)
			{
				BoneSprite bsprite = GetBoneSpriteByBoneID(triad.BoneId);
				Skeleton.Bone bone = skeleton.GetBone(triad.BoneId);
				if (bsprite != null)
				{
					bsprite.gameObject.active = true;
					bone.active = true;
					FroggySprite sprite = bsprite.GetSprite();
					if (sprite == null || sprite.spriteData.Id != triad.SpriteId)
						bsprite.SetSprite(new FroggySprite(triad.SpriteId, false));
				}
			}
		}
	}
}
