// Stands in for SpriteManager 2's sprites: SpriteRoot, AutoSpriteBase, PackedSprite, UVAnimation, CSpriteFrame, TextureAnim.
using System;
using UnityEngine;

/// <summary>
/// Base of every sprite: keeps its size, UVs and offset.
/// </summary>
public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD { UPPER_LEFT, UPPER_CENTER, UPPER_RIGHT, MIDDLE_LEFT, MIDDLE_CENTER, MIDDLE_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT, TEXTURE_OFFSET }

	public float width;
	public float height;
	[SerializeField] Rect uvRect;
	[SerializeField] Vector3 offset;

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public void SetUVs(Rect uv)
	{
		uvRect = uv;
	}

	public void SetOffset(Vector3 o)
	{
		offset = o;
	}
}

/// <summary>
/// One named animation of a sprite.
/// </summary>
[Serializable]
public class UVAnimation
{
}

/// <summary>
/// A sprite with animations; keeps the index of the one playing (-1 before any).
/// </summary>
public class AutoSpriteBase : SpriteRoot
{
	public UVAnimation[] animations;
	[SerializeField] int curAnimIndex = -1;

	public void PlayAnim(int index)
	{
		curAnimIndex = index;
	}

	public void SetState(int index)
	{
		PlayAnim(index);
	}
}

/// <summary>
/// A sprite whose frames come from a packed atlas.
/// </summary>
public class PackedSprite : AutoSpriteBase
{
}

/// <summary>
/// A frame of a packed sprite (type name only).
/// </summary>
public class CSpriteFrame
{
}

/// <summary>
/// A texture animation of a packable sprite (type name only).
/// </summary>
public class TextureAnim
{
}
