/*
 * Text constants: colour tags written as a hex RGB code in square brackets, and a non-breaking
 * space.
 */
using UnityEngine;

public class Smile
{
    public Smile()
    {
    }

    /// <summary>
    /// These fields are static but not readonly, so assignments elsewhere change the value for
    /// every reader.
    /// </summary>
    public static string FONT_COLOR_BLACK = "[#000000]";
    public static string FONT_COLOR_WHITE = "[#FFFFFF]";
    public static string FONT_COLOR_ERROR = "[#800000]";
    public static string FONT_COLOR_GRAY = "[#bbbbbb]";
    public static string FONT_COLOR_UPGRADE_VALUE = "[#004000]";
    public static string FONT_COLOR_UPGRADE_DESCRIPTION = "[#333333]";
    public static string FONT_COLOR_HUD_DATA = "[#f99d1c]";
    public static string FONT_COLOR_ENDGAME_BEST = "[#ff0000]";
    public static string FONT_COLOR_ENDGAME_BASE = "[#094c78]";
    public static string FONT_COLOR_ENDGAME_CASH = "[#ffae00]";
    public static string FONT_COLOR_IAP_DATA = "[#f99d1c]";
    public static string FONT_COLOR_IAP_REALVALUE = "[#EF4124]";
    /// <summary>
    /// U+00A0, a space that does not allow a line break.
    /// </summary>
    public const string NBSP = "\u00A0";
}
