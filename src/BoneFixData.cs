/*
 * Serializable fixed description of one skeleton bone: id, name, parent id, default relative
 * position and rotation, and priority. SetSpecialType tags bones whose names fit certain patterns,
 * so code can test an enum instead of a string.
 */
using UnityEngine;
using System;

[Serializable]
public class BoneFixData
{
    public int Id;
    public string Name;
    public int Parent;
    public Vector2 RelativePositionDefault;
    public float RelativeRotationDefault;
    public int RelativePriority;

    // Speical types of bones (to facilitate in code
    public enum SpecialType { none, cutting, menuwork, menucontext, masking, carjoin, coloring, coloring1, coloring2, coloring3, bobtimer, tone, tone2, charjoin }
    public SpecialType special;

    /// <summary>
    /// Leaves every field at its default, so special is none.
    /// </summary>
    public BoneFixData()
    {
    }

    public BoneFixData(int id, string name, int parent)
    {
        Id = id;
        Name = name;
        Parent = parent;
        RelativePositionDefault = new Vector2();
        RelativeRotationDefault = 0;
        RelativePriority = 0;
    }

    /// <summary>
    /// The checks run in order and the first match wins. Exact names cover cutting, menu_work,
    /// menu_context, masking, carjoin and bobtimer. Suffixes cover the color and tone variants, and
    /// a substring covers avatarjoin. For example, "arm_color2" becomes coloring2 because it does
    /// not end in "color". With no match, special keeps its old value. Name must not be null once
    /// the exact checks fail, because EndsWith is called on it.
    /// </summary>
    public void SetSpecialType()
    {
        if (Name == "cutting")
            special = SpecialType.cutting;
        else if (Name == "menu_work")
            special = SpecialType.menuwork;
        else if (Name == "menu_context")
            special = SpecialType.menucontext;
        else if (Name == "masking")
            special = SpecialType.masking;
        else if (Name == "carjoin")
            special = SpecialType.carjoin;
        else if (Name.EndsWith("color"))
            special = SpecialType.coloring;
        else if (Name.EndsWith("color1"))
            special = SpecialType.coloring1;
        else if (Name.EndsWith("color2"))
            special = SpecialType.coloring2;
        else if (Name.EndsWith("color3"))
            special = SpecialType.coloring3;
        else if (Name == "bobtimer")
            special = SpecialType.bobtimer;
        else if (Name.EndsWith("tone"))
            special = SpecialType.tone;
        else if (Name.EndsWith("tone2"))
            special = SpecialType.tone2;
        else if (Name.Contains("avatarjoin"))
            special = SpecialType.charjoin;
    }
}
