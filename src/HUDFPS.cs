/*
 * Shows the frame rate, averaged over updateInterval seconds, in a small GUI button at the top
 * right. Separately it adds up the time the app has focus into allTimer, which is loaded from and
 * saved to PlayerPrefs "AllTimer". Saves happen every 60 seconds of frames, on pause and on quit.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    private float fps;
    private float accum = 0f;
    private int frames = 0;
    private float timeleft;
    private float timer;
    private float allTimer;
    private float sinceSave;

    public float updateInterval = 0.5F;
    private bool needTimerUpdate = true;

    void InitTimers()
    {
        allTimer = PlayerPrefs.GetFloat("AllTimer", 0f);
    }

    void Start()
    {
        InitTimers();
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Averages per-frame rates over updateInterval; paused frames (zero deltaTime) are left
        // out.
        if (Time.deltaTime > 0f)
        {
            // Each frame adds its instantaneous rate scaled by timeScale. For example, deltaTime
            // 0.02 at timeScale 1 adds 50.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;
        }
        if (timeleft <= 0.0f)
        {
            // If no frame in the interval had a nonzero deltaTime, frames is 0 and the float
            // division 0/0 yields NaN.
            fps = accum / frames;
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
        TimerProcess();
        // sinceSave advances whether or not the app has focus, so saves keep their 60-second
        // rhythm.
        sinceSave += Time.deltaTime;
        if (sinceSave > 60.0f) { sinceSave = 0.0f; SaveTimers(); }
    }

    void OnApplicationFocus(bool focus)
    {
        // Losing focus stops both timers until focus returns.
        needTimerUpdate = focus;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause) SaveTimers();
    }

    void OnApplicationQuit()
    {
        SaveTimers();
    }

    void TimerProcess()
    {
        if (needTimerUpdate)
        {
            timer += Time.deltaTime;
            allTimer += Time.deltaTime;
        }
    }

    void SaveTimers()
    {
        // Only allTimer is persisted. timer lasts for the session only.
        PlayerPrefs.SetFloat("AllTimer", allTimer);
        PlayerPrefs.Save();
    }

    void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        style.fontSize = 12;
        style.fontStyle = FontStyle.Bold;
        // The button sits 60 px left of the width reported by GfxSettings, at the top edge.
        GUI.Button(new Rect((GfxSettings.Instance().GetScreenWidth()-60), 0f, 50f, 18f),
            string.Format("{0:F0}", fps));
    }
}
