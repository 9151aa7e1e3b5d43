/*
 * Plain animation description for a sprite (frame names, timing, pivot, atlas id), with all
 * entries kept in one static id-keyed registry.
 */
using System.Collections.Generic;
using UnityEngine;

public class FroggySpriteData
{
    public int Id;

    public string Name = string.Empty;

    public int atlasId;

    public bool loop;

    public bool randomVariation;

    public float frameDuration;

    public float delay;

    public Vector2 pivot = Vector2.zero;

    public int fps = 15;

    public List<string> frames = new List<string>();

    public static Dictionary<int, FroggySpriteData> spriteDatas = new Dictionary<int, FroggySpriteData>();

    public static void DisposeAll()
    {
        // Only removes registry entries.
        FroggySpriteData.spriteDatas.Clear();
    }
}
