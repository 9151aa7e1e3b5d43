/*
 * Keeps a lazily built static list of four box templates. GetRandomMysteryBox picks one uniformly
 * and returns a new box that copies only Type and IsInNextGame. The other fields start at their
 * defaults for the caller to fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class MysteryBox {
    public enum eType{
        extra_coin = 0,
        extra_throwing_power,
        double_stars,
        second_chance,        
        empty
    }

    public static List<MysteryBox> mysteryBoxes
    {
        get
        {
            if (_mysteryBoxes == null)
            {
                // The list is built on first access, and the same list is returned afterwards.
                _mysteryBoxes = new List<MysteryBox>();
                _mysteryBoxes.Add(new MysteryBox(eType.extra_coin, false));
                _mysteryBoxes.Add(new MysteryBox(eType.extra_throwing_power, true));
                _mysteryBoxes.Add(new MysteryBox(eType.double_stars, true));
                _mysteryBoxes.Add(new MysteryBox(eType.second_chance, false));
            }
            return _mysteryBoxes;
        }
    }
    
    private static List<MysteryBox> _mysteryBoxes = null;

    public eType Type;
    public bool IsInNextGame;
    public bool IsAccepted;
    public int PlusCoin;
    public bool Showed;

    public MysteryBox(MysteryBox.eType type, bool isInNextGame)
    {
        this.Type = type;
        this.IsInNextGame = isInNextGame;
    }
    
    public static MysteryBox GetRandomMysteryBox()
    {
        // The int Random.Range excludes its max, so idx runs from 0 to Count-1.
        int idx = Random.Range(0, mysteryBoxes.Count);

        MysteryBox mb = mysteryBoxes[idx];        
        // A copy is returned, so callers can set IsAccepted, PlusCoin or Showed without changing
        // the shared template.
        return new MysteryBox(mb.Type, mb.IsInNextGame);
    }
}
