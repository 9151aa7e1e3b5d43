/*
 * Exposes the player's persistent settings, stats and counters as properties that each read or
 * write PlayerPrefs directly, with no cached copy. Every key gets the prefix FS_userparam_, a
 * missing key reads as 0, 0f or an empty string, and booleans are stored as 1 and 0. Music and
 * voice are the exception: their stored meaning is inverted, so both default to on.
 */
using UnityEngine;

public class UserSaveData
{
    
 
    #region Stuffs

    /// <summary>
    /// Stored as a float even though prices are ints; User subtracts prices from it directly.
    /// </summary>
    public float Cash
    {
        get { return GetUserParameterF("cash"); }
        set { SaveUserParameterF("cash", value); }
    }

    

    #endregion

    #region stats

    public float BestDistance
    {
        get { return GetUserParameterF("bestDistance"); }
        set { SaveUserParameterF("bestDistance", value); }
    }

    public float BestSpeed
    {
        get { return GetUserParameterF("bestSpeed"); }
        set { SaveUserParameterF("bestSpeed", value); }
    }

    public float BestHeight
    {
        get { return GetUserParameterF("bestHeight"); }
        set { SaveUserParameterF("bestHeight", value); }
    }

    public int MostStars
    {
        get { return GetUserParameterI("mostStars"); }
        set { SaveUserParameterI("mostStars", value); }
    }

    public float TotalAirTime
    {
        get { return GetUserParameterF("totalAirTime"); }
        set { SaveUserParameterF("totalAirTime", value); }
    }

    public int JumpAttempts
    {
        get { return GetUserParameterI("jumpAttempts"); }
        set { SaveUserParameterI("jumpAttempts", value); }
    }

    public float LongestSurf
    {
        get { return GetUserParameterF("longestSurf"); }
        set { SaveUserParameterF("longestSurf", value); }
    }
    
    public bool IsShowFacebookPage
    {
        get { return GetUserParameterI("facebookShow") == 1; }
        set { SaveUserParameterI("facebookShow", (value) ? 1 : 0); }
    }

    public bool HasUpgradeAllPackage
    {
        get { return GetUserParameterI("upgradeAllPackage") == 1; }
        set { SaveUserParameterI("upgradeAllPackage", (value) ? 1 : 0); }
    }

    public bool IsLavaReached
    {
        get { return GetUserParameterI("isLavaReached") == 1; }
        set { SaveUserParameterI("isLavaReached", (value) ? 1 : 0); }
    }

    public int UpgradeBoughtCounter
    {
        get { return GetUserParameterI("upgradeBoughtCounter"); }
        set { SaveUserParameterI("upgradeBoughtCounter", value); }
    }

    public bool IsPaidUser
    {
        get { return GetUserParameterI("isPaidUser") == 1; }
        set { SaveUserParameterI("isPaidUser", (value) ? 1 : 0); }
    }

    #endregion

    #region gamecenter

    public int GameCenter_OpenMysterBox
    {
        get { return GetUserParameterI("gc_open_mysterybox"); }
        set { SaveUserParameterI("gc_open_mysterybox", value); }
    }

    public int GameCenter_KillBirds
    {
        get { return GetUserParameterI("gc_kill_birds"); }
        set { SaveUserParameterI("gc_kill_birds", value); }
    }

    public int GameCenter_JumpOnBall
    {
        get { return GetUserParameterI("gc_jump_on_ball"); }
        set { SaveUserParameterI("gc_jump_on_ball", value); }
    }

    public int GameCenter_1000Stars
    {
        get { return GetUserParameterI("gc_1000_stars"); }
        set { SaveUserParameterI("gc_1000_stars", value); }
    }

    /// <summary>
    /// Raised by User.DoUpgrade when a purchase completes every enabled upgrade, and then submitted
    /// as a score.
    /// </summary>
    public int GameCenter_Maximus
    {
        get { return GetUserParameterI("gc_maximus"); }
        set { SaveUserParameterI("gc_maximus", value); }
    }

    #endregion

    #region Mysterybox

    public int Mysterybox_DoubleStars
    {
        get { return GetUserParameterI("mb_double_stars"); }
        set { SaveUserParameterI("mb_double_stars", value); }
    }

    public int Mysterybox_SecondChance
    {
        get { return GetUserParameterI("mb_second_chance"); }
        set { SaveUserParameterI("mb_second_chance", value); }
    }

    public int Mysterybox_ExtraCoin
    {
        get { return GetUserParameterI("mb_extra_coin"); }
        set { SaveUserParameterI("mb_extra_coin", value); }
    }

    public int Mysterybox_ExtraThrowingPower
    {
        get { return GetUserParameterI("mb_extra_throwing_power"); }
        set { SaveUserParameterI("mb_extra_throwing_power", value); }
    }

    #endregion

    public void Reset()
    {
        // Deletes every PlayerPrefs key, not only the FS_userparam_ ones, so tutorial seen flags
        // and upgrade levels are wiped as well.
        PlayerPrefs.DeleteAll();
    }

    public bool IsMusicEnabled
    {
        // Stored 0 means enabled, so a fresh install, with no key, has music on; setting true
        // writes 0.
        get { return GetUserParameterI("musicEnabled") == 0; }
        set { SaveUserParameterI("musicEnabled", (value) ? 0 : 1); }
    }

    public bool IsVoiceEnabled
    {
        // Uses the same inverted storage as music. SoundManager.Play returns null without playing
        // anything when this is false.
        get { return GetUserParameterI("voiceEnabled") == 0; }
        set { SaveUserParameterI("voiceEnabled", (value) ? 0 : 1); }
    }

    #region Upgrades

    public void SaveUpgrade(Upgrade.Type type, int level)
    {
        // The key is the enum name, e.g. FS_userparam_Jetpack, so renaming an Upgrade.Type member
        // leaves its saved level behind and it loads as 0.
        SaveUserParameterI(type.ToString(), level);
    }

    public int LoadUpgrade(Upgrade.Type type)
    {
        // Returns 0 for an upgrade never bought or saved, which is its unbought level.
        return GetUserParameterI(type.ToString());
    }

    #endregion

    #region USER Prefs
 
    public int GetUserParameterI(string param)
    {
        // The default of 0 is what makes every counter, level and flag start at zero or off for a
        // new player.
        return PlayerPrefs.GetInt("FS_userparam_" + param, 0);
    }
    public string GetUserParameterS(string param)
    {
        return PlayerPrefs.GetString("FS_userparam_" + param, string.Empty);
    }
    public float GetUserParameterF(string param)
    {
        return PlayerPrefs.GetFloat("FS_userparam_" + param, 0f);
    }

    public void SaveUserParameterI(string param, int value)
    {
        PlayerPrefs.SetInt("FS_userparam_" + param, value);
    }

    public void SaveUserParameterS(string param, string value)
    {
        PlayerPrefs.SetString("FS_userparam_" + param, value);
    }

    public void SaveUserParameterF(string param, float value)
    {
        // Each set overwrites the stored float unconditionally, so best values are kept only if
        // callers compare before assigning.
        PlayerPrefs.SetFloat("FS_userparam_" + param, value);
    }
    #endregion
}
