/*
 * Serializable link of a state id, a bone id and a sprite id.
 */
using System;

[Serializable]
public class FroggyObjectTriad
{
    public int StateId;
    public int BoneId;
    public int SpriteId;

    public FroggyObjectTriad()
    {
    }

    /// <summary>
    /// Arguments come in bone, state, sprite order.
    /// </summary>
    public FroggyObjectTriad(int bone, int st, int spr)
    {
        StateId = st;
        BoneId = bone;
        SpriteId = spr;
    }

    /// <summary>
    /// Equality ignores the sprite id and compares only bone and state. The hash matches this: bone
    /// 2, state 5 hashes to 67.
    /// </summary>
    public override bool Equals(object obj)
    {
        FroggyObjectTriad o = obj as FroggyObjectTriad;
        return o != null && BoneId == o.BoneId && StateId == o.StateId;
    }

    public override int GetHashCode()
    {
        return BoneId * 31 + StateId;
    }
}
