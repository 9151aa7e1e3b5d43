/*
 * Contract for components that pack source textures into sprite frames and a packed material,
 * using callbacks that convert between asset paths and GUIDs.
 */
using UnityEngine;

public delegate string GUIDFromPathDelegate(string path);
public delegate Object LoadAssetDelegate(string path, System.Type type);
public delegate string PathFromGUIDDelegate(string guid);

public interface ISpriteAggregator
{
	/// <summary>
	/// Takes the path and GUID converters and an asset loader as callbacks.
	/// </summary>
	void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);

	Texture2D[]		SourceTextures	{ get; }
	CSpriteFrame[]	SpriteFrames	{ get; }

	Material	GetPackedMaterial(out string errString);
	CSpriteFrame	DefaultFrame	{ get; }
	void			SetUVs(Rect uvs);

	GameObject		gameObject		{ get; }
	bool			DoNotTrimImages	{ get; }
}
