/*
 * Shows a Tg_Sprite's current frame on a PackedSprite: each Unity Update advances the sprite and,
 * on a reported change, applies the frame's atlas UVs, sizes the quad in texture pixels and
 * offsets it by the pivot. SetSprite must come first; it picks the atlas material and forces the
 * first refresh.
 */
using UnityEngine;

public class SpritePlaneScript : MonoBehaviour {

	
	private PackedSprite spriteComponent;

	private Tg_Sprite sprite;
	public int boneId;
	
	/// <summary>
	/// Static, so one SetFlipped call flips every plane, each applying it at its next refresh.
	/// </summary>
	private static bool isFlipped = false;
	
	public void Init()
	{
		this.spriteComponent = base.GetComponent(typeof(PackedSprite)) as PackedSprite;
		this.SpriteUpdateProcess(true);
	}
	
    public void Update()
	{
		this.SpriteUpdateProcess(false);
	}



	public static void SetFlipped(bool f)
	{
		SpritePlaneScript.isFlipped = f;
	}

	private void SpriteUpdateProcess(bool forced)
	{
		if (this.sprite != null)
		{
			this.sprite.Update();
			// HasChanged clears the sprite's flag, so this must be its only reader; forced covers
			// the first draw after SetSprite.
			if (this.sprite.HasChanged() || forced)
			{
				// An atlas that is not registered gives no UVs, as a missing frame does.
				TextureAtlas atlas = TextureAtlas.atlases.Get(this.sprite.spriteData.atlasId);
				Vector2[] uvUnit = atlas != null ? atlas.GetUV(this.sprite.GetCurrentFrame()) : null;
				if (this.spriteComponent != null && uvUnit != null)
				{
					// uvUnit[0] holds the min corner and uvUnit[3] the max, giving the Rect's
					// origin and extent.
					this.spriteComponent.SetUVs(new Rect(uvUnit[0].x, uvUnit[0].y, uvUnit[3].x - uvUnit[0].x, uvUnit[3].y - uvUnit[0].y));
				}
				// Not flipped mirrors the plane with x scale -1; flipped uses 1.
				base.transform.localScale = new Vector3((!SpritePlaneScript.isFlipped) ? -1f : 1f, 1f, 1f);
				if (this.spriteComponent != null)
				{
					Vector2[] uv = uvUnit;

                    if(uv == null)
                    {
                        Debug.LogError("Missing sprite from atlas: " + this.sprite.GetCurrentFrame() + " AtlasId: " + this.sprite.spriteData.atlasId);

                        return;
                    }


                    // Pixel size is texture size times UV span: a 1024-pixel-wide texture and a
                    // span of 0.25 give 256 pixels.
                    Vector2 spriteSize = new Vector2(this.gameObject.renderer.sharedMaterial.mainTexture.width * (uv[3].x - uv[0].x), this.gameObject.renderer.sharedMaterial.mainTexture.height * (uv[3].y - uv[0].y));
					this.spriteComponent.SetSize((int)spriteSize.x, (int)spriteSize.y);
					base.transform.localScale = new Vector3((!SpritePlaneScript.isFlipped) ? -1f : 1f, 1f, 1f);
					// The offset moves the pivot to the centre: pivot (40, 10) on a 64×32 sprite
					// gives (8, -6), applied with x negated.
					Vector2 offset = new Vector2(this.sprite.spriteData.pivot.x - Mathf.Abs(this.spriteComponent.width) / 2f, this.sprite.spriteData.pivot.y - Mathf.Abs(this.spriteComponent.height) / 2f);
					this.spriteComponent.SetOffset(new Vector2(((!SpritePlaneScript.isFlipped) ? -1f : -1f) * offset.x, offset.y));
				}
			}
		}
	}

    public void SetSprite(Tg_Sprite sprite)
    {
        this.sprite = sprite;
        // Without a sprite or a registered atlas the renderer gets no material.
        if (sprite != null && TextureAtlas.atlases.Get(sprite.spriteData.atlasId) != null)
        {
            this.gameObject.renderer.sharedMaterial = TextureAtlas.atlases.Get(sprite.spriteData.atlasId).material;
        }
        else
        {
            this.gameObject.renderer.sharedMaterial = null;
        }
        if (sprite != null)
        {
            sprite.Update();
            this.Init();
        }
    }
	
	public Tg_Sprite GetSprite()
	{
		return this.sprite;
	}

	

}
