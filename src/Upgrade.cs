/*
 * Describes one purchasable upgrade as per-level tables: values[level] is the effect in force now
 * and prices[level] is the cost of the next level. Level is clamped to the last index of values,
 * and IsLocked combines that limit with the requirement and affordability checks answered by
 * Gamelogic.Me.
 */
using System.Collections.Generic;
using UnityEngine;

public class Upgrade
{

    public int sortIndex = -1;

    private string name;
    private List<float> values;
    private List<int> prices;
    private Type requirement;
    private int level;
    private string description;
    private string description2;
    private Type type;
    private int priority;
    private bool enabled = true;

    public enum Type {None, ThrowPower, Weight, AirDrag, WaterFriction, EnergyGainChanceAtBounce, Jetpack , JetpackNuclear, Wingsuit, StarBoost, Surf, LavaResist, SlamMeter, MoreBubbles, MoreMines, MagnetTime };

    public Upgrade(Type type, bool enabled, int priority, string name, List<float> values, List<int> prices, Type requirement, string description, string description2)
    {
        this.enabled = enabled;
        this.priority = priority;
        this.name = name;
        this.values = values;
        this.prices = prices;
        this.requirement = requirement;
        level = 0;
        this.description = description;
        this.description2 = description2;
        this.type = type;
    }

    public string Name
    {
        get { return name;  }
    }
    public float Value
    {
        // Level 0 is the unbought state, and its value is the base effect, e.g. 1f for ThrowPower.
        get { return values[level]; }
    }
    public int Price
    {
        // In the tables in User, prices holds one entry fewer than values, so this is read only
        // below MaxLevel.
        get { return prices[level]; }
    }
    public int Level
    {
        get { return level; }
        // Clamps from above only: ThrowPower has six values, so MaxLevel is 5 and setting 9 stores
        // 5.
        set { level = Mathf.Min(value, MaxLevel); }
    }
    public int MaxLevel
    {
        get { return values.Count - 1; }
    }

    public Type Requirement
    {
        get { return requirement; }
    }

    public string Description
    {
        // description2 is shown once at least one level is bought, if it is set.
        get { return Level == 0 || description2 == null ? description : description2; }
    }

    public Type GetUpgradeType
    {
        get { return type; }
    }

    public bool IsMaxed()
    {
        return Level == MaxLevel;
    }

    public bool IsLocked()
    {
        // A maxed upgrade is never locked, and this check keeps Price from being read at MaxLevel.
        if (IsMaxed())
        {
            return false;
        }
        else if (Gamelogic.Me.IsUpgradeLocked(GetUpgradeType))
        {
            return true;
        }
        else if (!Gamelogic.Me.CanUpgrade(GetUpgradeType))
        {
            return true;
        }
        return false;
    }
    public bool IsEnabled { get { return enabled; } }
    public int Priority
    {
        get { return priority; }
    }   
}
