/*
 * Keeps sprite animation descriptions in a list-backed registry that lives on a LoadedData scene
 * object, and animates them per instance through Tg_Sprite, which steps frames like FroggySprite
 * but gets its SpriteData from that registry.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpriteData
{
	public static ListedDictionary4 _spriteDatas = null;

	public static ListedDictionary4 spriteDatas
	{
		get
		{
			// Each read searches the scene by name, so the registry follows whatever XMLHolder
			// sits on LoadedData at that moment; when the object, component or its field is
			// missing, a new empty ListedDictionary4 comes back instead of null.
			GameObject loadedData = GameObject.Find("LoadedData");
			if(loadedData == null)
				return new ListedDictionary4();
			else if(loadedData.GetComponent<XMLHolder>() == null)
				return new ListedDictionary4();
			else
				_spriteDatas = GameObject.Find("LoadedData").GetComponent<XMLHolder>().spriteDatas;

			if(_spriteDatas == null)
				return new ListedDictionary4();

			return _spriteDatas;
		}
	}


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

	public static void DisposeAll()
	{
		// Clears whatever the getter returns; when LoadedData is absent that is a fresh empty
		// collection.
		spriteDatas.Clear();
	}
}

public class Tg_Sprite
{
	public SpriteData spriteData;

	public bool flipped;

	public int currentFrame;

	public float currentFrameDuration;

	public bool hasChanged = true;

	public Tg_Sprite(int id, bool flipped)
	{
		// The entry is captured once; replacing it in the registry later does not affect this
		// sprite.
		this.spriteData = SpriteData.spriteDatas.Get(id);
		this.flipped = flipped;
		this.ChangeFrame((!this.spriteData.randomVariation) ? 0 : ((int)(Random.value * (float)(this.spriteData.frames.Count - 1) + 0.5f)));
	}

	public void Update()
	{
		if (this.spriteData.frames.Count > 1 && this.spriteData.frameDuration > 0f)
		{
			this.currentFrameDuration += Time.deltaTime;
			// Same timing rule as FroggySprite: the final frame waits frameDuration plus delay,
			// and a non-looping sprite then stays on it.
			if (this.currentFrameDuration >= this.spriteData.frameDuration + ((this.currentFrame != this.spriteData.frames.Count - 1) ? 0f : this.spriteData.delay))
			{
				this.currentFrameDuration = 0f;
				if (this.currentFrame < this.spriteData.frames.Count - 1)
				{
					this.ChangeFrame(this.currentFrame + 1);
				}
				else if (this.spriteData.loop && this.currentFrame == this.spriteData.frames.Count - 1)
				{
					this.ChangeFrame(0);
				}
			}
		}
	}

	private void ChangeFrame(int index)
	{
		this.currentFrame = index;
		this.hasChanged = true;
	}

	public void SetFlipped(bool flip)
	{
		this.flipped = flip;
		this.hasChanged = true;
	}

	public string GetCurrentFrame()
	{
		return this.spriteData.frames[this.currentFrame];
	}

	public bool HasChanged()
	{
		bool result = this.hasChanged;
		this.hasChanged = false;
		return result;
	}
}
