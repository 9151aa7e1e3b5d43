/*
 * Draws one bone's sprite from an atlas through a PackedSprite component. Init, which SetSprite
 * also calls, forces a full refresh of UVs, pixel size, scale and offset. Update then advances the
 * sprite every frame and re-applies only the UVs, and only when the sprite reports a change.
 */
using UnityEngine;

public class BoneSprite : MonoBehaviour
{
    public int boneID;

    private FroggyAtlas atlas;

    private PackedSprite spriteComponent;
    private FroggySprite sprite;

    public void Init(FroggyAtlas atlas)
    {
        this.atlas = atlas;
        spriteComponent = GetComponent(typeof(PackedSprite)) as PackedSprite;

        SpriteUpdateProcess(true);
    }

    void Update()
    {
        SpriteUpdateProcess(false);
    }

    void SpriteUpdateProcess(bool forced)
    {
        if (sprite != null)
        {
            sprite.Update();
            if (sprite.HasChanged() || forced)
            {
                // UVs 0 and 3 are opposite corners. For example, (0.25,0.5) and (0.5,0.75) give
                // Rect(0.25,0.5,0.25,0.25).
                Vector2[] uvs = atlas.GetUV(sprite.GetCurrentFrame());
                if (spriteComponent != null && uvs != null)
                    spriteComponent.SetUVs(new Rect(uvs[0].x, uvs[0].y, uvs[3].x - uvs[0].x, uvs[3].y - uvs[0].y));


                if (forced)
                {
                    if (spriteComponent == null)
                        return;

					Vector2[] uvs_f = atlas.GetUV(sprite.GetCurrentFrame());
					if(uvs_f == null)
						return;

                    // Pixel size is the texture size times the UV span, so a 1024x512 texture with
                    // that span gives 256x128.
                    Vector2 spriteSize = new Vector2(gameObject.renderer.sharedMaterial.mainTexture.width * (uvs_f[3].x - uvs_f[0].x),
                        gameObject.renderer.sharedMaterial.mainTexture.height * (uvs_f[3].y - uvs_f[0].y));

                    spriteComponent.SetSize((int)spriteSize.x, (int)spriteSize.y);
                    // The x scale is -1 unless the sprite is flipped, in which case it is 1.
                    transform.transform.localScale = new Vector3(sprite.flipped ? 1 : -1, 1, sprite.flipped ? 1: 1);

                    // Offset is the pivot minus half the sprite size. Pivot (100,40) at 256x128
                    // gives (-28,-24), and the x component is then negated to give (28,-24).
                    Vector2 offset = new Vector2(sprite.spriteData.pivot.x - Mathf.Abs(spriteComponent.width) / 2, sprite.spriteData.pivot.y - Mathf.Abs(spriteComponent.height) / 2);
                    spriteComponent.SetOffset(new Vector2((sprite.flipped ? -1 : -1) * offset.x, offset.y));

                }
            }
        }
    }

    /// <summary>
    /// Sets the renderer's shared material to the atlas material, or to null when there is no
    /// sprite. A non-null sprite is advanced once and Init re-runs so that size and offset are
    /// recomputed.
    /// </summary>
    public void SetSprite(FroggySprite sprite)
    {
        this.sprite = sprite;
        if (sprite != null)
            gameObject.renderer.sharedMaterial = atlas.material;
        else
            gameObject.renderer.sharedMaterial = null;
		
		if (sprite != null)
		{
			sprite.Update(); 
			Init(atlas);
		}
		
    }

    public FroggySprite GetSprite()
    {
        return sprite;
    }

}
