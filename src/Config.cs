/*
 * Holds one static, shared float setting that defaults to 0.5.
 */
using UnityEngine;

public class Config
{
    public static float vFrogSoundPercent = 0.5f;
}
