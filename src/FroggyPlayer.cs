/*
 * Builds a boned character from data held by a scene object named "LoadedData". It creates a
 * skeleton, one sprite plane per bone, and a triad table that says which sprite each bone shows in
 * each named state. ChangeDataState pauses the skeleton, plays the new state's animations and
 * re-runs UpdateTriads. UpdateTriads hides every plane and bone, then shows only those listed for
 * the current state. UpdateFroggy advances the skeleton with the current flip.
 */
using UnityEngine;
using System.Collections.Generic;



public class FroggyPlayer : MonoBehaviour
{
	private SkeletonData skeletonData;
	private Skeleton skeleton;
	private List<FroggyObjectTriad> triads = new List<FroggyObjectTriad>();
	private ListedDictionary7 dataStates = new ListedDictionary7();
	private FroggyObjectDataState dataState;
	public SpritePlaneScript prefab_plane;
	private List<SpritePlaneScript> planes = new List<SpritePlaneScript>();
	private bool isFlipped = false;
	
	// Initialisation
	public void Init()
	{
		// Order matters here. Planes are made from the skeleton's bones and parented to the bone
		// objects LoadSkeleton creates, and UpdateTriads needs the triads. dataState is still null
		// at this point, so UpdateTriads only hides every plane and bone until ChangeDataState
		// picks a state.
		LoadSkeleton();
		LoadAtlas();
		LoadTriads();
		LoadPlanes();
		UpdateTriads();
	}

	/// <summary>
	/// Disposes the skeleton, empties the static atlas and sprite stores through DisposeAll, and
	/// then clears the local lists.
	/// </summary>
	void OnDestroy()
	{
		skeleton.Dispose();
		TextureAtlas.DisposeAll();
		SpriteData.DisposeAll();
		triads.Clear();
		planes.Clear();
		dataStates.Clear();
	}
	
	public void UpdateFroggy()
	{
		skeleton.Update(isFlipped);
	}
	
	/// <summary>
	/// Sets the static SpritePlaneScript flag, then flips each plane's current sprite and refreshes
	/// that plane with Update. Planes without a sprite are skipped.
	/// </summary>
	public void SetFlipped(bool flipped)
	{
		isFlipped = flipped;
		SpritePlaneScript.SetFlipped(flipped);
		
		foreach(SpritePlaneScript plane in planes)
		{
			if (plane != null && plane.GetSprite() != null)
			{
				plane.GetSprite().SetFlipped(flipped);
				plane.Update();
			}
		}
	}
	
	public void ChangeDataState(string name)
	{
		ChangeDataState(name, null);
	}
	
	/// <summary>
	/// There are three outcomes. A null name pauses the skeleton, clears the state, hides all
	/// planes and then calls onFinished. An unknown name changes nothing and calls onFinished at
	/// once. A known name pauses the skeleton, switches state, starts the state's animations with
	/// onFinished and re-applies the triads.
	/// </summary>
	public void ChangeDataState(string name, SimulatedAnimation.dOnFinished onFinished)
	{
		Debug.Log("Change DataState - " + name);
		if (name == null)
		{
			DeactivateDataState(dataState);
			dataState = null;
			UpdateTriads();
			if (onFinished != null)
				onFinished();
		}
		else
		{
			if (dataStates.ContainsKey(name))
			{
				DeactivateDataState(dataState);
				dataState = dataStates.Get(name);
                ActivateDataState(dataState, onFinished);
				UpdateTriads();
			}
			else
			{
				if (onFinished != null)
					onFinished();
				return;
			}
		}
		
	}
	
	private void ActivateDataState(FroggyObjectDataState state)
	{
		ActivateDataState(state, null);
	}

	/// <summary>
	/// With an animation list, every name is played with the same onFinished. With no list,
	/// onFinished is called at once. A null state does nothing and never calls onFinished.
	/// </summary>
	private void ActivateDataState(FroggyObjectDataState state, SimulatedAnimation.dOnFinished onFinished)
	{
		if (state != null)
		{
            if (state.Animations != null)
                foreach (string animName in state.Animations)
                {
                    if (skeleton != null)
                        skeleton.Play(animName, onFinished);
                }
            else
            {
                if (onFinished != null)
                    onFinished();
            }

		}
	}
	
	/// <summary>
	/// Ignores its argument and pauses the whole skeleton.
	/// </summary>
	private void DeactivateDataState(FroggyObjectDataState state)
	{
		if (skeleton != null)
			skeleton.Pause();
	}
	
	/// <summary>
	/// Linear search that logs an error and returns null when no plane has that bone id.
	/// </summary>
	private SpritePlaneScript GetPlaneByBoneID(int id)
	{
		foreach(SpritePlaneScript plane in planes)
		{
			if (plane.boneId == id)
				return plane;
				
		}
		
		Debug.LogError("Can't find plane with boneId: " + id);
		return null;
	}
	
	
	/// <summary>
	/// Every plane and bone is switched off first, then only bones named by triads of the current
	/// state are switched back on. A plane keeps its sprite when the id matches and only has its
	/// flip refreshed; otherwise it gets a new Tg_Sprite. Without a skeleton nothing changes.
	/// </summary>
	private void UpdateTriads()
	{
		if (skeleton == null)
			return;
		
		// deactivate planes and bones
		foreach(SpritePlaneScript plane in planes)
		{
			if (plane == null)
				continue;
			
			Skeleton.Bone bone = skeleton.GetBone(plane.boneId);
			plane.gameObject.active = false;
			bone.active = false;
		}
		
		if (dataState == null)
			return;
		
		foreach(FroggyObjectTriad triad in triads)
		{
			if (triad.StateId == dataState.Id)
			{
                if (triad == null)
                    Debug.LogError("Triad is null");
				SpritePlaneScript plane = GetPlaneByBoneID(triad.BoneId);
				Skeleton.Bone bone = skeleton.GetBone(triad.BoneId);
				if (plane != null)
				{
					plane.gameObject.active = true;
					bone.active = true;
					Tg_Sprite sprite = plane.GetSprite();
					if (sprite == null || sprite.spriteData.Id != triad.SpriteId)
						plane.SetSprite(new Tg_Sprite(triad.SpriteId, isFlipped));
					else
						plane.GetSprite().SetFlipped(isFlipped);
				}
				
			}
		}
	}
	
	/// <summary>
	/// Creates one plane per bone, named after the bone, and sorts the planes by bone id. Each
	/// plane is then parented to its bone object with zero local rotation and position so it moves
	/// with the bone. Planes whose bone is not found stay under this transform.
	/// </summary>
	void LoadPlanes()
	{
		List<Skeleton.Bone> bones = skeleton.GetBones();
		
		foreach(Skeleton.Bone bone in bones)
		{
			SpritePlaneScript plane = Instantiate(prefab_plane) as SpritePlaneScript;
			plane.Init();
			plane.name = bone.fixData.Name;
			plane.transform.parent = transform;
			plane.boneId = bone.fixData.Id;
			planes.Add(plane);
		}
		
		planes.Sort(delegate(SpritePlaneScript p1, SpritePlaneScript p2)
		{
			return p1.boneId.CompareTo(p2.boneId);
		});
		
		// set planes parents
		foreach(SpritePlaneScript plane in planes)
		{
			if (plane == null)
				continue;
			
			Skeleton.Bone bone = skeleton.GetBone(plane.boneId);
			if (bone == null) continue;
			
			plane.transform.parent = bone.boneObject.transform;
			plane.transform.localEulerAngles = Vector3.zero;
			plane.transform.localPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Requires a "LoadedData" object with an XMLHolder. Bone objects are created under this game
	/// object, animations are simulated, and then the bone objects are refreshed.
	/// </summary>
	void LoadSkeleton()
	{
		skeletonData = GameObject.Find("LoadedData").GetComponent<XMLHolder>().skeletonData;
		skeleton = new Skeleton(skeletonData, 161);
		skeleton.CreateBoneObjects(gameObject);
		skeleton.SimulateAnimations();
		skeleton.RefreshBoneObjects(false);
	}
	
	void LoadAtlas()
	{
		// Installs the holder's atlases as the static TextureAtlas.atlases and initializes each
		// one.
		TextureAtlas.atlases = GameObject.Find("LoadedData").GetComponent<XMLHolder>().atlases;
		foreach(TextureAtlas atlas in TextureAtlas.atlases.values)
		    atlas.Init();
	}
	
	void LoadTriads()
	{
		// Replaces the empty triad list and state map set at construction with the ones from the
		// holder.
		triads = GameObject.Find("LoadedData").GetComponent<XMLHolder>().triads;
		dataStates = GameObject.Find("LoadedData").GetComponent<XMLHolder>().dataStates;
	}
}
