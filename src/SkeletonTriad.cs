/// <summary>
/// Links state, bone and sprite ids, with constructor arguments in bone, state, sprite order.
/// Equality and hash use only bone and state, so bone 3, state 2 hashes to 95.
/// </summary>
public class SkeletonTriad
{
    public int StateId;
    public int BoneId;
    public int SpriteId;

    public SkeletonTriad()
    {
    }

    public SkeletonTriad(int bone, int st, int spr)
    {
        StateId = st;
        BoneId = bone;
        SpriteId = spr;
    }


    public override bool Equals(object obj)
    {
        SkeletonTriad o = obj as SkeletonTriad;
        return o != null && BoneId == o.BoneId && StateId == o.StateId;
    }

    public override int GetHashCode()
    {
        return BoneId * 31 + StateId;
    }
}
