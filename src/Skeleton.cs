/*
 * Bakes keyframed bone animations into per-frame pose lists and plays those lists onto Unity
 * GameObjects. The constructor builds Bones and Animations from SkeletonData; SimulateAnimations
 * then samples each Animation frame by frame through Bone.Update and EndUpdate into
 * SimulatedAnimations, cached statically per skeletonId so later skeletons with that id reuse the
 * bake. Play needs that bake, and Update copies each new frame's pose onto the transforms made by
 * CreateBoneObjects. Baking disposes each source Animation's keyframes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Skeleton
{
    /// <summary>
    /// Keyframe source for one animation: a frame clock like SimulatedAnimation plus GetBoneData,
    /// which interpolates one bone's offset at the current frame.
    /// </summary>
    public class Animation
    {
        public delegate void dOnFinished();

        public float timeInterval;

        public int frames;

        private List<KeyFrameData> keyFrames;

        public bool loop;

        private bool isPlaying;

        private float timeElapsed;

        private int frame;

        private Skeleton.Animation.dOnFinished OnFinished;

        public Animation(AnimationData data)
        {
            this.timeInterval = 1f / data.FPS;
            this.frames = data.Frames;
            this.keyFrames = data.KeyFrames;
            this.loop = data.Loop;
            this.isPlaying = false;
            this.frame = 0;
        }

        /// <summary>
        /// Disposes every keyframe and drops the list; GetBoneData reads keyFrames, so it can't be
        /// used afterwards.
        /// </summary>
        public void Dispose()
        {
            foreach (KeyFrameData keyFrame in this.keyFrames)
            {
                keyFrame.Dispose();
            }
            this.keyFrames.Clear();
            this.keyFrames = null;
        }

        /// <summary>
        /// Among keyframes that carry this bone, finds the latest at or before the current frame
        /// and the earliest at or after it, then blends between them.
        /// </summary>
        public BoneDynData GetBoneData(int boneId)
        {
            BoneDynData boneDynData = new BoneDynData();
            int prevIndex = -1;
            int nextIndex = -1;
            int prevFrame = -1;
            int nextFrame = -1;
            for (int i = 0; i < this.keyFrames.Count; i++)
            {
                KeyFrameData keyFrameData = this.keyFrames[i];
                if (keyFrameData.boneData.ContainsKey(boneId))
                {
                    if (keyFrameData.frame <= this.frame && (prevIndex == -1 || prevFrame <= keyFrameData.frame))
                    {
                        prevIndex = i;
                        prevFrame = keyFrameData.frame;
                    }
                    if (keyFrameData.frame >= this.frame && (nextIndex == -1 || nextFrame >= keyFrameData.frame))
                    {
                        nextIndex = i;
                        nextFrame = keyFrameData.frame;
                    }
                    // The scan stops once both sides are set, so with keyframes listed in frame
                    // order the pair is the nearest one on each side.
                    if (prevIndex != -1 && nextIndex != -1)
                    {
                        break;
                    }
                }
            }
            KeyFrameData prevKey = (prevIndex != -1) ? this.keyFrames[prevIndex] : null;
            KeyFrameData nextKey = (nextIndex != -1) ? this.keyFrames[nextIndex] : null;
            BoneDynData prevBoneData = (prevKey != null) ? prevKey.boneData.Get(boneId) : null;
            BoneDynData nextBoneData = (nextKey != null) ? nextKey.boneData.Get(boneId) : null;
            if (prevIndex != -1 && nextIndex != -1)
            {
                // t is progress from prev to next: prev at 0, next at 10, frame 4 gives 1 - 6/10 =
                // 0.4; when both are the same keyframe t is 0, giving its values.
                float t = (prevIndex != nextIndex) ? (1f - (float)(nextKey.frame - this.frame) / (float)(nextKey.frame - prevKey.frame)) : 0f;
                float easeFactor = nextKey.boneData.Get(boneId).EaseFactor;
                // The ease factor comes from the next keyframe and raises t to that power: 0.4
                // with factor 2 becomes 0.16.
                float easedT = (easeFactor == 1f) ? t : Mathf.Pow(t, easeFactor);
                Vector2 startPosition = prevBoneData.RelativePosition;
                Vector2 positionDelta = nextBoneData.RelativePosition - prevBoneData.RelativePosition;
                float startRotation = prevBoneData.RelativeRotation;
                float rotationDelta = nextBoneData.RelativeRotation - prevBoneData.RelativeRotation;
                boneDynData.RelativePosition = startPosition + positionDelta * easedT;
                boneDynData.RelativeRotation = startRotation + rotationDelta * easedT;
                boneDynData.EaseFactor = easeFactor;
            }
            else if (prevIndex != -1 && nextIndex == -1)
            {
                // Past this bone's last keyframe the pose is held and EaseFactor is left as
                // constructed.
                boneDynData.RelativePosition = prevBoneData.RelativePosition;
                boneDynData.RelativeRotation = prevBoneData.RelativeRotation;
            }
            else if (prevIndex == -1 && nextIndex != -1)
            {
                // Before the first keyframe the offset ramps up from zero: frame 2 with next at 8
                // gives t = 0.25. A key at or below the current frame would have become prev, so
                // next.frame is above it and the divisor is never 0.
                float t = (float)this.frame / (float)nextKey.frame;
                float easeFactor = nextBoneData.EaseFactor;
                float easedT = (easeFactor == 1f) ? t : Mathf.Pow(t, easeFactor);
                boneDynData.RelativePosition = nextBoneData.RelativePosition * easedT;
                boneDynData.RelativeRotation = nextBoneData.RelativeRotation * easedT;
                boneDynData.EaseFactor = easeFactor;
            }
            // With no keyframe for the bone the result is the BoneDynData as constructed.
            return boneDynData;
        }

        public void Play(Skeleton.Animation.dOnFinished onFinished)
        {
            if (this.isPlaying)
            {
                return;
            }
            this.isPlaying = true;
            this.frame = 0;
            this.timeElapsed = 0f;
            this.OnFinished = onFinished;
        }

        public void Resume()
        {
            if (this.isPlaying)
            {
                return;
            }
            this.isPlaying = true;
        }

        public void Pause()
        {
            this.isPlaying = false;
        }

        public bool IsPlaying()
        {
            return this.isPlaying;
        }

        public void NextFrame()
        {
            if (!this.isPlaying)
            {
                this.frame = (this.frame + 1) % this.frames;
            }
        }

        public void PrevFrame()
        {
            if (!this.isPlaying)
            {
                this.frame = (this.frame - 1 + this.frames) % this.frames;
            }
        }

        public int CurrentFrame()
        {
            return this.frame;
        }

        public void JumpToFrame(int f)
        {
            if (!this.isPlaying)
            {
                this.frame = f;
            }
        }

        public void Update()
        {
            if (!this.isPlaying)
            {
                return;
            }
            this.timeElapsed += Time.deltaTime;
            if (this.timeElapsed >= this.timeInterval)
            {
                this.timeElapsed = 0f;
                this.frame = (this.frame + 1) % this.frames;
                if (this.frame == this.frames - 1)
                {
                    if (this.loop)
                    {
                        this.frame = 0;
                    }
                    else
                    {
                        this.isPlaying = false;
                        if (this.OnFinished != null)
                        {
                            this.OnFinished();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets only the frame; SimulationUpdate then steps one frame per call regardless of
        /// time.
        /// </summary>
        public void StartSimulation()
        {
            this.frame = 0;
        }

        public bool SimulationUpdate()
        {
            this.frame++;
            // True once frame reaches frames, so a do-while sampling before each call covers
            // frames 0..frames-1: 3 frames give 3 samples.
            return this.frame >= this.frames;
        }

        public void SetFPS(float fps)
        {
            if (fps < 1f)
            {
                fps = 1f;
            }
            this.timeInterval = 1f / fps;
            if (this.timeInterval < 0.03f)
            {
                this.timeInterval = 0.03f;
            }
        }
    }

    /// <summary>
    /// One bone: fixed rest data, a dynamic offset added on top, and the composed position and
    /// rotation that the skeleton reads.
    /// </summary>
    public class Bone
    {
        public BoneFixData fixData;

        public BoneDynData dynData;

        public Skeleton.Bone parent;

        public GameObject boneObject;

        private Vector2 position;

        private float rotation;

        public bool active = true;

        public Bone(BoneFixData data, Skeleton.Bone par)
        {
            this.fixData = data;
            this.dynData = new BoneDynData();
            this.parent = par;
        }

        public void Dispose()
        {
            this.fixData = null;
            this.dynData = null;
            this.parent = null;
            if (this.boneObject != null)
            {
                UnityEngine.Object.Destroy(this.boneObject);
            }
        }

        public void EndUpdate()
        {
            // Composes rest pose plus offset into the cached position and rotation; run it after
            // Update so the values reflect the latest offset.
            this.position.x = this.fixData.RelativePositionDefault.x + this.dynData.RelativePosition.x;
            this.position.y = this.fixData.RelativePositionDefault.y + this.dynData.RelativePosition.y;
            this.rotation = this.fixData.RelativeRotationDefault + this.dynData.RelativeRotation;
        }

        public void Update(Skeleton.Animation anim)
        {
            BoneDynData boneData = anim.GetBoneData(this.fixData.Id);
            if (boneData != null)
            {
                // Offsets accumulate, so SimulateAnimations zeroes dynData before each call to get
                // a single frame's sample.
                this.dynData.RelativePosition += boneData.RelativePosition;
                this.dynData.RelativeRotation += boneData.RelativeRotation;
                this.dynData.EaseFactor = boneData.EaseFactor;
            }
        }

        public Vector2 GetPosition()
        {
            return this.position;
        }

        public float GetRotation()
        {
            return this.rotation;
        }

        public void SetProp(Vector3 pos)
        {
            // Takes a baked pose packed as x, y position and z rotation, keeping GetPosition and
            // GetRotation in step with what Skeleton.Update applied.
            this.position = new Vector2(pos.x, pos.y);
            this.rotation = pos.z;
        }
    }

    public int currentSkip;

    private SkeletonData data;

    public Dictionary<string, Skeleton.Animation> animations;

    /// <summary>
    /// Per-skeleton playback copy made by Play; its frames list is shared with the cached bake.
    /// </summary>
    public SimulatedAnimation currentAnimation;

    public int optimalizationRate = 5;

    /// <summary>
    /// Set by SimulateAnimations; it can be the same dictionary object that other skeletons with
    /// this skeletonId hold.
    /// </summary>
    public Dictionary<string, SimulatedAnimation> sim_anims;

    public Vector2 Position;

    public bool isEmployee;

    public int skeletonId = -1;

    public string currentAnimationName = string.Empty;

    private List<Skeleton.Bone> bones = new List<Skeleton.Bone>();

    /// <summary>
    /// Index last applied to the transforms; Update writes a pose only when the current index
    /// differs.
    /// </summary>
    private int lastFrame = -1;

    public string objName = string.Empty;

    public Skeleton(SkeletonData _data, int skeletonId)
    {
        this.skeletonId = skeletonId;
        this.animations = new Dictionary<string, Skeleton.Animation>();
        this.data = _data;
        if (this.data == null)
        {
            return;
        }
        // Sorts the SkeletonData's own bone list in place, by parent id then id, giving a
        // repeatable bone order that baked frame indices depend on.
        _data.bones.Sort((BoneFixData b1, BoneFixData b2) => (b1.Parent != b2.Parent) ? b1.Parent.CompareTo(b2.Parent) : b1.Id.CompareTo(b2.Id));
        foreach (BoneFixData boneData in this.data.bones)
        {
            // GetBone searches only bones added so far, so a parent link is set only when the
            // parent sorts earlier; parent id 0 marks a root.
            this.bones.Add(new Skeleton.Bone(boneData, (boneData.Parent != 0) ? this.GetBone(boneData.Parent) : null));
        }
        foreach (AnimationData animationData in this.data.animations)
        {
            this.animations.Add(animationData.Name, new Skeleton.Animation(animationData));
        }
    }

    /// <summary>
    /// Static bake cache keyed by skeletonId; nothing in this class removes entries.
    /// </summary>
    public static Dictionary<int, Dictionary<string, SimulatedAnimation>> storedSimulatedAnimations = new Dictionary<int, Dictionary<string, SimulatedAnimation>>();

    public void Dispose()
    {
        this.currentAnimation = null;
        // Destroys each bone's GameObject and empties the list; animations and the static cache
        // are left as they are.
        foreach (Skeleton.Bone bone in this.bones)
        {
            bone.Dispose();
        }
        this.bones.Clear();
    }

    public bool NeedUpdate()
    {
        return this.currentAnimation != null && this.currentAnimation.IsPlaying();
    }

    public void CreateBoneObjects(GameObject parent)
    {
        foreach (Skeleton.Bone bone in this.bones)
        {
            // First pass: every bone gets an object under the given parent at its rest pose plus
            // offset, with local z from RelativePriority, e.g. 10 gives -0.01.
            bone.EndUpdate();
            GameObject boneObject = new GameObject("boneObject_" + bone.fixData.Name);
            boneObject.transform.parent = parent.transform;
            boneObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            boneObject.transform.localPosition = new Vector3(bone.GetPosition().x, bone.GetPosition().y, (float)bone.fixData.RelativePriority * -0.001f);
            bone.boneObject = boneObject;
        }
        // Second pass, once all objects exist: bones with a parent bone move under it. Assigning
        // transform.parent keeps the world position, so objects stay where the first pass put
        // them.
        foreach (Skeleton.Bone bone in this.bones)
        {
            Skeleton.Bone parentBone = this.GetBone(bone.fixData.Parent);
            if (parentBone != null)
            {
                bone.boneObject.transform.parent = parentBone.boneObject.transform;
            }
        }
    }

    /// <summary>
    /// Counts parent links up to a root: a bone whose parent's parent is a root has depth 2.
    /// </summary>
    private int GetBoneDepth(Skeleton.Bone bone)
    {
        if (this.GetBone(bone.fixData.Parent) == null)
        {
            return 0;
        }
        return 1 + this.GetBoneDepth(this.GetBone(bone.fixData.Parent));
    }

    /// <summary>
    /// Re-poses from rest data plus dynData rather than a baked frame; when not flipped, x is
    /// mirrored. Rotation is left unchanged.
    /// </summary>
    public void RefreshBoneObjects(bool isFlipped)
    {
        foreach (Skeleton.Bone bone in this.bones)
        {
            bone.EndUpdate();
            bone.boneObject.transform.localPosition = new Vector3((!isFlipped) ? (-bone.GetPosition().x) : bone.GetPosition().x, bone.GetPosition().y, (float)bone.fixData.RelativePriority * -0.001f);
        }
    }

    public void RefreshCuttingBonePos(bool front)
    {
        foreach (Skeleton.Bone bone in this.bones)
        {
            // Only bones of the cutting type move, and only along world z, to one of two fixed
            // depths chosen by front.
            if (bone.fixData.special != BoneFixData.SpecialType.cutting)
            {
                continue;
            }
	        bone.boneObject.transform.position = new Vector3(
	          bone.boneObject.transform.position.x,
	          bone.boneObject.transform.position.y,
	          front ? 730.01f : 230.01f );
	      }
        }

    /// <summary>
    /// sim_anims starts null, so SimulateAnimations must run first. A new SimulatedAnimation is
    /// built from the cached template, so each skeleton keeps its own clock while sharing the frame
    /// list.
    /// </summary>
    public void Play(string animation, SimulatedAnimation.dOnFinished onFinished)
    {
        if (!this.sim_anims.ContainsKey(animation))
        {
            // An unknown name logs an error and leaves the current animation running.
            UnityEngine.Debug.LogError("nincs ilyen anim: " + animation);
            return;
        }
        this.currentAnimation = new SimulatedAnimation();
        this.currentAnimation.loop = this.sim_anims[animation].loop;
        this.currentAnimation.timeInterval = this.sim_anims[animation].timeInterval;
        this.currentAnimation.i_frames = this.sim_anims[animation].i_frames;
        this.currentAnimation.frames = this.sim_anims[animation].frames;
        this.currentAnimationName = animation;
        this.currentAnimation.Play(onFinished);
    }

    public void Play(string animation)
    {
        this.Play(animation, null);
    }

    public void Pause()
    {
        if (this.currentAnimation != null)
        {
            this.currentAnimation.Pause();
        }
    }

    public bool IsPlaying()
    {
        return this.currentAnimation != null && this.currentAnimation.IsPlaying();
    }

    public void Update(bool isFlipped)
    {
        if (this.currentAnimation != null && this.currentAnimation.IsPlaying())
        {
            // Advance first, then apply a pose only if the index moved, so calls between frame
            // steps touch no transforms.
            this.currentAnimation.Update();
            if (this.lastFrame != this.currentAnimation.CurrentFrame())
            {
                this.lastFrame = this.currentAnimation.CurrentFrame();
                SimulatedFrame simulatedFrame = this.currentAnimation.frames[this.lastFrame];
                for (int i = 0; i < simulatedFrame.bonesCurrentPosition.Count; i++)
                {
                    // Baked entries are matched to bones by list position, relying on the same
                    // sorted order used at bake time.
                    Skeleton.Bone bone = this.bones[i];
                    Vector3 pos = simulatedFrame.bonesCurrentPosition[i];
                    if (bone.active && bone.boneObject != null && bone.fixData != null)
                    {
                        // Not flipped mirrors x and keeps rotation; flipped keeps x and negates
                        // rotation. Inactive bones and bones without an object or data are skipped
                        // and keep their previous cached pose.
                        bone.boneObject.transform.localPosition = new Vector3((!isFlipped) ? (-pos.x) : pos.x, pos.y, (float)bone.fixData.RelativePriority * -0.001f);
                        bone.boneObject.transform.localEulerAngles = new Vector3(0f, 0f, (!isFlipped) ? pos.z : (-pos.z));
                        bone.SetProp(pos);
                    }
                }
            }
        }
    }

    public void SimulateAnimations()
    {
        // A skeleton whose skeletonId is already baked reuses that bake and skips sampling.
        if (Skeleton.storedSimulatedAnimations.ContainsKey(this.skeletonId))
        {
            this.sim_anims = Skeleton.storedSimulatedAnimations[this.skeletonId];
            return;
        }
        this.sim_anims = new Dictionary<string, SimulatedAnimation>();
        foreach (KeyValuePair<string, Skeleton.Animation> entry in this.animations)
        {
            SimulatedAnimation simulatedAnimation = new SimulatedAnimation();
            simulatedAnimation.loop = entry.Value.loop;
            simulatedAnimation.timeInterval = entry.Value.timeInterval;
            // "surf" is baked to play forward then backward, so its index count is doubled to
            // match the mirrored list built below.
            if (entry.Key == "surf")
            {
                simulatedAnimation.i_frames = entry.Value.frames * 2;
            }
            else
            {
                simulatedAnimation.i_frames = entry.Value.frames;
            }
            simulatedAnimation.frames = new List<SimulatedFrame>();
            entry.Value.StartSimulation();
            SimulatedFrame simulatedFrame;
            do
            {
                simulatedFrame = new SimulatedFrame();
                for (int i = 0; i < this.bones.Count; i++)
                {
                    Skeleton.Bone bone = this.bones[i];
                    bone.dynData.RelativePosition = Vector2.zero;
                    bone.dynData.RelativeRotation = 0f;
                    bone.Update(entry.Value);
                    bone.EndUpdate();
                    // Stores position x, y and rotation as z, the layout Skeleton.Update and
                    // Bone.SetProp read back.
                    simulatedFrame.bonesCurrentPosition.Add(new Vector3(bone.GetPosition().x, bone.GetPosition().y, bone.GetRotation()));
                }
                simulatedAnimation.frames.Add(simulatedFrame);
            }
	        while ( !entry.Value.SimulationUpdate() );
        if ( entry.Key == "surf" )
        {
            // Appends the samples in reverse: [a, b, c] becomes [a, b, c, c, b, a], reusing the
            // same SimulatedFrame objects rather than copies.
            for ( int index = simulatedAnimation.frames.Count - 1; index >= 0; --index )
            {
                simulatedAnimation.frames.Add(simulatedAnimation.frames[index]);
            }
        }
        this.sim_anims.Add(entry.Key, simulatedAnimation);
        // The source keyframes are released after baking, so this Animation can't be sampled
        // again.
        entry.Value.Dispose();
        }
        Skeleton.storedSimulatedAnimations.Add(this.skeletonId, this.sim_anims);
    }

    public List<Skeleton.Bone> GetBones()
    {
        return this.bones;
    }

    /// <summary>
    /// Linear search in sorted order; the first match wins and null means none. Id 0 finds nothing
    /// unless a bone has id 0, which callers treat as no parent.
    /// </summary>
    public Skeleton.Bone GetBone(int boneId)
    {
        foreach (Skeleton.Bone bone in this.bones)
        {
            if (bone.fixData.Id == boneId)
            {
                return bone;
            }
        }
        return null;
    }

    public Skeleton.Bone GetBone(string name)
    {
        foreach (Skeleton.Bone bone in this.bones)
        {
            if (bone.fixData.Name == name)
            {
                return bone;
            }
        }
        return null;
    }

    public Skeleton.Bone GetBone(BoneFixData.SpecialType type)
    {
        foreach (Skeleton.Bone bone in this.bones)
        {
            if (bone.fixData.special == type)
            {
                return bone;
            }
        }
        return null;
    }

    /// <summary>
    /// Direct children only; passing 0 lists the root bones.
    /// </summary>
    public List<Skeleton.Bone> GetBoneChilds(int boneId)
    {
        List<Skeleton.Bone> result = new List<Skeleton.Bone>();
        foreach (Skeleton.Bone bone in this.bones)
        {
            if (bone.fixData.Parent == boneId)
            {
                result.Add(bone);
            }
        }
        return result;
    }

    /// <summary>
    /// Changes the source Animation only. SimulateAnimations copies the interval when it bakes, so
    /// this must run before that call to reach playback, and it has no effect when the bake comes
    /// from the cache.
    /// </summary>
    public void SetAnimationSpeed(string anim, float fps)
    {
        if (this.animations != null && this.animations.ContainsKey(anim))
        {
            this.animations[anim].SetFPS(fps);
        }
    }
}
