/*
 * Plays a list of precomputed frames by index on a fixed time step. Play starts at frame 0 and
 * stores a completion callback, Update advances at most one index per call once timeInterval has
 * passed, and the manual stepping calls act only while paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimulatedAnimation
{
    public delegate void dOnFinished();

    public List<SimulatedFrame> frames;

    public float timeInterval;

    public int i_frames;

    public bool loop;

    public bool isPlaying;

    public float timeElapsed;

    public int frame;

    private SimulatedAnimation.dOnFinished OnFinished;

    public void Dispose()
    {
        this.OnFinished = null;
    }

    public void Play(SimulatedAnimation.dOnFinished onFinished)
    {
        // A call while already playing is ignored, keeping the running frame and the earlier
        // callback.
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
        // Unlike Play, keeps frame and timeElapsed.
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
            this.frame = (this.frame + 1) % this.i_frames;
        }
    }

    public void PrevFrame()
    {
        if (!this.isPlaying)
        {
            // Adding i_frames keeps the result non-negative: with 5 frames, 0 steps back to 4.
            this.frame = (this.frame - 1 + this.i_frames) % this.i_frames;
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
            // f is stored unchecked; Skeleton.Update later indexes frames with it.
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
            this.frame = (this.frame + 1) % this.i_frames;
            // Landing on the final index either wraps a looping animation to 0 or stops playback
            // with the frame left there and fires OnFinished once.
            if (this.frame == this.i_frames - 1)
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

    public void SetFPS(float fps)
    {
        if (fps < 1f)
        {
            fps = 1f;
        }
        // fps is raised to at least 1 and the interval to at least 0.03 s: 60 fps gives 0.0167 s,
        // raised to 0.03; 0.5 fps gives 1 s.
        this.timeInterval = 1f / fps;
        if (this.timeInterval < 0.03f)
        {
            this.timeInterval = 0.03f;
        }
    }
}
