using System;

/// <summary>
/// BoneDynData class store dynamic data of the bone (translation and rotation) for the moment
/// This data can be animated, taking into count the keyframes
/// </summary>
[Serializable]
public class BoneDynData
{
    public UnityEngine.Vector2 RelativePosition;
    public float RelativeRotation;
    /// <summary>
    /// Starts at 1. The other fields start at zero.
    /// </summary>
    public float EaseFactor = 1f;
}
