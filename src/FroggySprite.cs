/*
 * Steps a frame-by-frame sprite animation described by a shared FroggySpriteData entry looked up
 * by id. Update advances frames with Unity's frame time, and each frame change or flip raises a
 * dirty flag that a renderer reads and clears through HasChanged.
 */
using System;
using UnityEngine;

public class FroggySprite
{
    public FroggySpriteData spriteData;

    public bool flipped;

    public int currentFrame;

    public float currentFrameDuration;

    public bool hasChanged = true;

    public FroggySprite(int id, bool flipped)
    {
        this.spriteData = FroggySpriteData.spriteDatas[id];
        this.flipped = flipped;
        // With randomVariation the start frame is rounded from Random.value, e.g. 4 frames and
        // value 0.9 give (int)(0.9*3+0.5) = 3; otherwise it starts at 0.
        this.ChangeFrame((!this.spriteData.randomVariation) ? 0 : ((int)(UnityEngine.Random.value * (float)(this.spriteData.frames.Count - 1) + 0.5f)));
    }

    public void Update()
    {
        if (this.spriteData.frames.Count > 1 && this.spriteData.frameDuration > 0f)
        {
            this.currentFrameDuration += Time.deltaTime;
            // The final frame waits frameDuration plus delay: 0.1 s and 0.5 s hold each earlier
            // frame 0.1 s and the last one 0.6 s.
            if (this.currentFrameDuration >= this.spriteData.frameDuration + ((this.currentFrame != this.spriteData.frames.Count - 1) ? 0f : this.spriteData.delay))
            {
                this.currentFrameDuration = 0f;
                if (this.currentFrame < this.spriteData.frames.Count - 1)
                {
                    this.ChangeFrame(this.currentFrame + 1);
                }
                else if (this.spriteData.loop && this.currentFrame == this.spriteData.frames.Count - 1)
                {
                    this.ChangeFrame(0);
                }
            }
        }
    }

    private void ChangeFrame(int index)
    {
        this.currentFrame = index;
        this.hasChanged = true;
    }

    public void SetFlipped(bool flip)
    {
        this.flipped = flip;
        this.hasChanged = true;
    }

    public string GetCurrentFrame()
    {
        return this.spriteData.frames[this.currentFrame];
    }

    public bool HasChanged()
    {
        // Read-and-clear, so each change reaches one poll only; the flag starts true, so the first
        // poll forces a refresh.
        bool result = this.hasChanged;
        this.hasChanged = false;
        return result;
    }
}
