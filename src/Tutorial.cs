/*
 * Tracks which in-game tutorials the player has seen and shows each at most once per type, keeping
 * the seen flag in PlayerPrefs. TutorialSystem.ShowTutorial is a coroutine: it looks up the static
 * Tutorial list by eType, marks the entry as shown, mutes the game mode while the popup coroutine
 * runs, then clears actualTutorial. The flag survives restarts, so a tutorial comes back only
 * after Reset or ResetTutorials deletes its key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialSystem
{
    private static TutorialSystem instance;
    public enum eType { basic = 0, jetpack = 1, lava = 2, surf = 3}
    /// <summary>
    /// Created lazily on first access; the class is not a MonoBehaviour, so callers must start
    /// ShowTutorial as a coroutine.
    /// </summary>
    public static TutorialSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TutorialSystem();
            }
            return instance;
        }
    }

    public Tutorial actualTutorial;

    public IEnumerator ShowTutorial(eType type)
    {
        // When a tutorial is still set, this yields once and then goes on, replacing it.
        if (actualTutorial != null) yield return 1;
        actualTutorial = Tutorial.GetTutorial(type);
        
        if (actualTutorial != null && !actualTutorial.IsShowed)
        {
            // Marked before the popup runs, so the tutorial is not offered again even if the popup
            // coroutine never finishes.
            actualTutorial.IsShowed = true;
            Gamelogic.GameMode.Mute(true);
            yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowTutorialGUI(actualTutorial));
            Gamelogic.GameMode.Mute(false);
            DestroyActualTutorial();
        }
    }

    public void DestroyActualTutorial()
    {
        actualTutorial = null;
    }
}

public class Tutorial
{
    public TutorialSystem.eType Type;
    public string Description;
    private static List<Tutorial> _tutorials = null;

    public bool IsShowed
    {
        // The enum name forms the key, e.g. jetpack reads FS_tutorial_showed_jetpack; an absent
        // key reads as 0, so false.
        get { return PlayerPrefs.GetInt("FS_tutorial_showed_" + Type, 0) == 1; }
        set { PlayerPrefs.SetInt("FS_tutorial_showed_" + Type, value ? 1 : 0); }
    }

    public Tutorial(TutorialSystem.eType type, string description)
    {
        Type = type;
        Description = description;
    } 

    public void Reset()
    {
        PlayerPrefs.DeleteKey("FS_tutorial_showed_" + Type);
    }

    public static List<Tutorial> Tutorials
    {
        get
        {
            if (_tutorials == null)
            {
                _tutorials = new List<Tutorial>();
                _tutorials.Add(new Tutorial(TutorialSystem.eType.basic, "How To Play"));
                _tutorials.Add(new Tutorial(TutorialSystem.eType.jetpack, "Jetpack"));
                _tutorials.Add(new Tutorial(TutorialSystem.eType.lava, "Lava"));
                _tutorials.Add(new Tutorial(TutorialSystem.eType.surf, "Surf"));
            }

            return _tutorials;
        }
    }

    public static Tutorial GetTutorial(TutorialSystem.eType type)
    {
        foreach (Tutorial t in Tutorials)
        {
            if (t.Type == type)
            {
                return t;
            }
        }

        return null;
    }
    

    public static void ResetTutorials()
    {
        foreach (Tutorial t in Tutorials)
        {
            if (t != null)
            {
                t.Reset();
            }
        }
    }
}
