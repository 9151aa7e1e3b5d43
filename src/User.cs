/*
 * Holds the player's fifteen upgrades and applies purchases against saved cash. The constructor
 * reads each upgrade's level back through UserSaveData, whose properties go straight to
 * PlayerPrefs, so cash, levels and the completion counter are stored as soon as they change.
 * Purchases go through CanUpgrade and then DoUpgrade. IsUpgradeLocked enforces the single
 * prerequisite an upgrade may name, and HasUserAllUpgrade counts only enabled upgrades.
 */
using System.Collections.Generic;
using UnityEngine;

public class User
{
    public UserSaveData saveData;
    /// <summary>
    /// Keyed by the same Type each Upgrade holds; Type.None has no entry, so indexing with it
    /// throws KeyNotFoundException. Each row gives enabled, priority, name, values per level,
    /// prices per next level (one fewer than values), requirement and two descriptions.
    /// </summary>
    public Dictionary<Upgrade.Type, Upgrade> upgrades = new Dictionary<Upgrade.Type, Upgrade>()
    {
        {Upgrade.Type.ThrowPower,                   new Upgrade(Upgrade.Type.ThrowPower,                 true, 100, "Throwing Power", new List<float>(){1f, 1.25f, 1.35f, 1.45f, 1.55f, 1.65f},          new List<int>(){350, 1000, 2000, 5000, 10000},                              Upgrade.Type.None, "Throw Froggy with more power and speed", null) },
        {Upgrade.Type.WaterFriction,                new Upgrade(Upgrade.Type.WaterFriction,              true, 200, "Tough\nFroggy", new List<float>(){0.7f, 0.6f, 0.5f, 0.43f, 0.35f},                      new List<int>(){50, 200, 1250, 2500},                                       Upgrade.Type.None, "Froggy keeps more energy after bounces and collisions", null) },
        {Upgrade.Type.AirDrag,                      new Upgrade(Upgrade.Type.AirDrag,                    true, 300, "Ergonomic\nFroggy", new List<float>(){0.09f, 0.075f, 0.06f, 0.04f, 0.03f, 0.015f},     new List<int>(){75, 150, 1000, 3000, 5000},                               Upgrade.Type.None, "Fly further with a more ergonomic Froggy", null) },
        {Upgrade.Type.Weight,                       new Upgrade(Upgrade.Type.Weight,                     true, 400, "Lightweight\nFroggy", new List<float>(){50f, 45f, 40f, 35f, 30f},                      new List<int>(){120, 250, 650, 1500},                                       Upgrade.Type.None, "Fly further with a lighter Froggy", null) },

        {Upgrade.Type.MoreBubbles,                  new Upgrade(Upgrade.Type.MoreBubbles,                true, 500, "More bubbles", new List<float>(){0, 0.1f, 0.2f, 0.3f},                                  new List<int>(){500, 1500, 3000},                                           Upgrade.Type.None, "You can encounter more bubbles", null) },
        {Upgrade.Type.MoreMines,                    new Upgrade(Upgrade.Type.MoreMines,                  true, 600, "More mines", new List<float>(){0, 0.1f, 0.2f, 0.3f},                                   new List<int>(){1000, 2000, 5000},                                          Upgrade.Type.None, "You can encounter more explosive mines", null) },
        {Upgrade.Type.EnergyGainChanceAtBounce,     new Upgrade(Upgrade.Type.EnergyGainChanceAtBounce,   true, 700, "Energetic\nFroggy", new List<float>(){0.0f, 0.1f, 0.15f, 0.20f, 0.25f},                       new List<int>(){500, 1000, 2000, 3000},                                     Upgrade.Type.None, "Increase chance to gain extra energy after perfect bounces", null) },
        {Upgrade.Type.StarBoost,                    new Upgrade(Upgrade.Type.StarBoost,                  true, 800, "Star Boost", new List<float>(){0f, 0.05f, 0.075f, 0.1f},                                new List<int>(){700, 2000, 5000},                                           Upgrade.Type.None, "Ruby stars can appear to increase Froggy's speed", "Ruby stars increase Froggy's speed much more") },

        {Upgrade.Type.Jetpack,                      new Upgrade(Upgrade.Type.Jetpack,                    true, 900, "Jetpack", new List<float>(){0f, 1.5f, 2f, 2.5f, 3f, 3.5f},                             new List<int>(){800, 1500, 2500, 5000, 10000},                              Upgrade.Type.None,  "Gives you the ability to boost Froggy",            "Jetpack lasts longer and boosts Froggy much more") },
        {Upgrade.Type.MagnetTime,                   new Upgrade(Upgrade.Type.MagnetTime,                 true, 1000, "Magnet Duration", new List<float>(){4, 6, 7.5f , 10},                                 new List<int>(){1000, 2000, 5000},                                          Upgrade.Type.None, "Increase coin magnet duration", null) },
        {Upgrade.Type.LavaResist,                   new Upgrade(Upgrade.Type.LavaResist,                 true, 1100, "Vulkhan\nFroggy", new List<float>(){0, 1},                                             new List<int>(){15000},                                                     Upgrade.Type.None, "Lava is like a warm thermal bath for Vulkhan Froggy", null) },
        {Upgrade.Type.Surf,                         new Upgrade(Upgrade.Type.Surf,                       true,  1200, "Surfer\nFroggy", new List<float>(){0, 1f, 2f},                                        new List<int>(){30000, 50000},                                              Upgrade.Type.None, "Gives you the ability to turn Froggy into a cool surfer", "Froggy can bring two surf desks with him") },
        {Upgrade.Type.JetpackNuclear,               new Upgrade(Upgrade.Type.JetpackNuclear,             true, 1300, "Nuclear Propulsion", new List<float>(){0, 1f},                                        new List<int>(){50000},                                                     Upgrade.Type.Jetpack, "This nuclear engine\nis very dangerous!\nBe aware!", null) },
        {Upgrade.Type.SlamMeter,                    new Upgrade(Upgrade.Type.SlamMeter,                 false, 10000, "Froggy\nSlam", new List<float>(){0f, 1f, 1.2f, 1.4f},                                        new List<int>(){1000, 2000, 3000},                                          Upgrade.Type.None, "Gives you the ability to slam Froggy down", "You can gain slams faster") },
        {Upgrade.Type.Wingsuit,                     new Upgrade(Upgrade.Type.Wingsuit,                   false, 10001, "Wingsuit Flier", new List<float>(){0, 60, 80, 100},                                 new List<int>(){3000, 5000, 7500},                                          Upgrade.Type.None, "Gives you the ability to make Froggy fly", "Gives you better control of Froggy while flying") }
    };

	public User()
	{
        LoadUser();
	}
    

    public void LoadUser()
    {
        // UserSaveData keeps no state of its own, so creating it reads nothing; each level comes
        // from its PlayerPrefs key and defaults to 0.
        saveData = new UserSaveData();

        foreach (KeyValuePair<Upgrade.Type, Upgrade> kvp in upgrades)
        {
            // Assigning through Level clamps a saved number above the table, e.g. a stored 7 for
            // Surf becomes 2. Only the Upgrade object changes, not the dictionary entry, so the
            // enumeration is not disturbed.
            upgrades[kvp.Key].Level = saveData.LoadUpgrade(kvp.Key);
        }
    }

    public bool CanUpgrade(Upgrade.Type type)
    {
        // Price is the cost of the next level, so at level 0 ThrowPower needs 350 cash.
        return saveData.Cash >= upgrades[type].Price;
    }

    /// <summary>
    /// Returns false with nothing changed when cash is short; otherwise cash, level and saved level
    /// are updated in that order.
    /// </summary>
    public bool DoUpgrade(Upgrade.Type type)
    {
        if (!CanUpgrade(type))
        {
            return false;
        }

        // Example: with 400 cash and ThrowPower at level 0, cash drops to 50 and level 1 is saved
        // under the ThrowPower key.
        saveData.Cash -= upgrades[type].Price;
        upgrades[type].Level++;
        saveData.SaveUpgrade(type, upgrades[type].Level);

        // Checked after the level is saved, so the purchase that maxes the last enabled upgrade
        // raises GameCenter_Maximus and submits the new count as a score through HeyzapLib.
        if (HasUserAllUpgrade())
        {
            saveData.GameCenter_Maximus++;

            HeyzapLib.submitScore(saveData.GameCenter_Maximus.ToString(), saveData.GameCenter_Maximus.ToString(), "ffg");
        }
        return true;
    }

    public bool IsUpgradeLocked(Upgrade.Type type)
    {        
        // In the table only JetpackNuclear names a requirement, so it stays locked until Jetpack
        // reaches level 1 or more.
        if (upgrades[type].Requirement != Upgrade.Type.None)
        {
            return upgrades[upgrades[type].Requirement].Level == 0;
        }
        return false;
    }

    public bool HasUserAllUpgrade()
    {
        foreach (Upgrade upg in upgrades.Values)
        {
            // SlamMeter and Wingsuit are the disabled entries, so they never block the result.
            if (!upg.IsEnabled) continue;
            if (!upg.IsMaxed()) return false;
        }
        return true;
    }

    /// <summary>
    /// Maxes every enabled upgrade and saves each level without charging cash, then sets the
    /// HasUpgradeAllPackage flag; GameCenter_Maximus is left unchanged.
    /// </summary>
    public void UpgradeAll()
    {
        foreach (Upgrade upg in upgrades.Values)
        {
            if (!upg.IsEnabled) continue;
            upg.Level = upg.MaxLevel;
            saveData.SaveUpgrade(upg.GetUpgradeType, upg.MaxLevel);
        }
        saveData.HasUpgradeAllPackage = true;
    }
}
