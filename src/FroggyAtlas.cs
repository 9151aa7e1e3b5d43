/*
 * Maps frame names to UV rectangles and owns the material they are drawn with; Deinit destroys
 * that material and drops the reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FroggyAtlas
{
    public Material material;

    private Dictionary<string, Rect> uvs = new Dictionary<string, Rect>();

    public bool Init()
    {
        return true;
    }

    public void Deinit()
    {
        UnityEngine.Object.Destroy(this.material);
        this.material = null;
    }

    public Material GetMaterial()
    {
        return this.material;
    }

    public Vector2[] GetUV(string frame)
    {
        Rect rect;
        // An unknown frame gives null rather than an exception; otherwise the four corners come
        // back in min/min, max/min, min/max, max/max order.
        if (!this.uvs.TryGetValue(frame, out rect))
        {
            return null;
        }
        return new Vector2[]
        {
            new Vector2(rect.xMin, rect.yMin),
            new Vector2(rect.xMax, rect.yMin),
            new Vector2(rect.xMin, rect.yMax),
            new Vector2(rect.xMax, rect.yMax)
        };
    }
}
