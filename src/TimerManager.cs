using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Repeating timer polled by TimerManager. Timing reads Time.time, so it follows Time.timeScale,
/// or with realtime Time.realtimeSinceStartup, so it runs on while paused or in slow motion.
/// Ids come from a static counter starting at 1 and are never reused.
/// </summary>
public class Timer
{
    #region Declarations
    public delegate void dOnTick();
    private int id;
    private static int NEXT_ID = 1;
    private bool realtime = false;
    private float duration = 1f;
    private float startTime = 0;
    private int maxTicks = 0;
    #endregion
    public dOnTick OnTick;
    private int ticks = 0;
    //==================================================
    public Timer(float duration, bool realtime)
    {
        this.id = NEXT_ID++;
        this.duration = duration;
        this.realtime = realtime;
        // Timing starts at construction, not when the timer is added to TimerManager.
        this.startTime = Now();
        this.OnTick = null;
    }
    public Timer(float duration, bool realtime, int maxticks, dOnTick OnTick)
    {
        this.id = NEXT_ID++;
        this.duration = duration;
        this.realtime = realtime;
        this.startTime = Now();
        this.maxTicks = maxticks;
        this.OnTick = OnTick;
    }
    //==================================================
    public bool IsTick()
    {
        if (!HasMoreTicks())
        {
            return false;
        }
        float now = Now();
        if (now >= startTime + duration)
        {
            // Restarts from the current time, not from the due time, so lateness accumulates. With
            // duration 1, a check at 1.02 puts the next tick at 2.02 or later.
            startTime = now;
            ticks++;
            return (true);
        }
        return (false);
    }
    public float GetRemainingTime()
    {
        float now = Now();

        if (now >= startTime + duration)
        {
            return 0f;
        }
        return startTime + duration - now;
    }
    public bool HasMoreTicks()
    {
        // maxTicks of 0 or less means unlimited ticks; the two-argument constructor leaves it at
        // 0.
        return (maxTicks <= 0 || maxTicks > ticks);
    }
    public int ID()
    {
        return id;
    }
    private float Now()
    {
        return realtime ? Time.realtimeSinceStartup : Time.time;
    }
}
public class TimerManager : MonoBehaviour
{
    //==================================================
    #region Singletons:TimerManager
    public static TimerManager Instance;
    #endregion
    //==================================================
    private List<Timer> timers = new List<Timer>();
    private List<Timer> ticking = new List<Timer>();
    //==================================================
    private void Awake()
    {
        Instance = this;
    }
    //--------------------------------------------------
    private void Update()
    {
        // Walks a copy, since an OnTick may add or remove timers; one removed in this frame does
        // not tick.
        ticking.Clear();
        ticking.AddRange(timers);
        for (int i = 0; i < ticking.Count; i++)
        {
            if (timers.Contains(ticking[i]) && ticking[i].IsTick())
            {
                if (ticking[i].OnTick != null)
                {
                    ticking[i].OnTick();
                }
                if (!ticking[i].HasMoreTicks())
                {
                    // Exhausted timers are removed right after their last tick.
                    timers.Remove(ticking[i]);
                }
            }
        }
    }
    //--------------------------------------------------
    public int AddTimer(Timer timer)
    {
        // Returns the id that RemTimer needs; RemTimer ignores unknown ids.
        timers.Add(timer);
        return timer.ID();
    }
    public void RemTimer(int id)
    {
        for (int i = 0; i < timers.Count; i++)
        {
            if (timers[i].ID() == id)
            {
                timers.RemoveAt(i);
                return;
            }
        }
    }

    public void Clear()
    {
        timers.Clear();
    }
	
}
