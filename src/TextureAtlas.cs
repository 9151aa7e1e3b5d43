/*
 * Serializable atlas description holding its id, file name and frame UV rectangles; Init builds an
 * alpha-blended material around a texture loaded from Resources, and static registries hold
 * atlases and loaded textures.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TextureAtlas
{
	public static ListedDictionary9 atlases = new ListedDictionary9();

	public int id;

	public string filename;

	public Material material;

	public ListedDictionary8 uvs;

	public static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

	public bool Init()
	{
		Debug.Log("Load Atlas: " + this.id);
		this.material = new Material(Shader.Find("Mobile/Particles/Alpha Blended"));
		this.material.name = "material_" + this.id + "_" + this.filename;
		this.material.color = Color.white;
		Texture2D texture = Resources.Load("Froggy/" + this.filename, typeof(Texture2D)) as Texture2D;
		// On failure the material created above stays on the instance without a texture.
		if (texture == null)
		{
			Debug.LogError("Atlas not found: " + this.filename);
			return false;
		}
		// Atlases naming the same file share one cached Texture2D, and the check keeps
		// Dictionary.Add from throwing on a repeated name.
		if (!TextureAtlas.textures.ContainsKey(this.filename))
		{
			TextureAtlas.textures.Add(this.filename, texture);
		}
		this.material.mainTexture = TextureAtlas.textures[this.filename];
		if (this.material.mainTexture == null)
		{
			Debug.LogWarning("Atlas skipped - " + this.filename);
			return false;
		}
		return true;
	}

	public static void DisposeAll()
	{
		// Only empties the registries; Deinit destroys each atlas's material.
		TextureAtlas.atlases.Clear();
        TextureAtlas.textures.Clear();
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
		Rect uv = this.uvs.Get(frame);
		return new Vector2[]
		{
			new Vector2(uv.xMin, uv.yMin),
			new Vector2(uv.xMax, uv.yMin),
			new Vector2(uv.xMin, uv.yMax),
			new Vector2(uv.xMax, uv.yMax)
		};
	}
}
