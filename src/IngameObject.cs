/*
 * Holds per-object settings: a type tag, the collision circle that IngameMovingObject reads in
 * Start, and an optional hit particle spawned by PlayParticle.
 */
using UnityEngine;

public class IngameObject : MonoBehaviour
{
    public enum Type
    {
        water = 0,
        lava,
        star,
        star_gold,
        waterlily,
        beachball,
        bird,
        faronk,
        barrel,
        akna,
        bouy,
        bubble,
        chicken,
        mystery_box,
        mysterx_box_blue,
        wingsuit,
        surf,
        magnet,
        yacht,
        lava_stone,
        best_distance_marker,
        /// <summary>
        /// Values count up from 0, so MAX equals 21, the number of types before it.
        /// </summary>
        MAX
    }

    public Type type;
    public ParticleSystem particle;
    public Vector3 particleLocalPos = Vector3.zero;
    public bool hideWithHit = false;
    
    /// <summary>
    /// colliderRadius is added to the player's radius, and colliderOffset is added to the position
    /// before the distance test.
    /// </summary>
    public float colliderRadius = 0f;
    public Vector2 colliderOffset = Vector2.zero;

    /// <summary>
    /// May hide this object, then spawns a new particle copy on each call. The copy is a sibling
    /// under the same parent, offset from this object's local position.
    /// </summary>
    public void PlayParticle()
    {
        if (hideWithHit)
        {
            this.gameObject.SetActive(false);
        }
        if (particle != null)
        {
            ParticleSystem newParticle = Instantiate(particle) as ParticleSystem;
            newParticle.transform.parent = this.transform.parent;
            newParticle.transform.localPosition = particleLocalPos + this.transform.localPosition;
            newParticle.Play(true);
        }
    }
}
