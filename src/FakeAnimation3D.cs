/*
 * Drops an object into its placed pose, moving in from a tripled position.
 */
using UnityEngine;

/// <summary>
/// Animates an object falling into place: after a delay it moves, shrinks and fades in
/// from an enlarged, transparent start state to its placed state.
/// </summary>
public class FakeAnimation3D : MonoBehaviour
{
    public float delay = 0.0f;

    private Vector3 pos_src;
    private Vector3 pos_dest;

    private Vector3 scale_src;
    private Vector3 scale_dest;

    private float alpha_src;
    private float alpha_dest;

    private float t;

    /// <summary>
    /// Initializes the animation values.
    /// </summary>
    void Awake()
    {
        // Delay is in milliseconds, stored as negative time; a delay of 500 gives t = -0.5, which
        // counts up for half a second.
        t = -delay / 1000f;

        pos_dest = transform.position;
        // Only x and y are tripled and z is kept, so (1,2,5) starts from (3,6,5).
        pos_src = new Vector3( pos_dest.x * 3, pos_dest.y * 3, pos_dest.z );

        scale_dest = transform.localScale;
        scale_src = scale_dest * 5.0f;

        // Needs a Renderer on this object; the scene's alpha becomes the target and the start is
        // fully transparent.
        alpha_dest = transform.renderer.material.color.a;
        alpha_src = 0;

        transform.position = pos_src;
        transform.localScale = scale_src;

        transform.renderer.material.color = new Color( transform.renderer.material.color.r,
                                                       transform.renderer.material.color.g,
                                                       transform.renderer.material.color.b,
                                                       alpha_src );        
    }
	
    /// <summary>
    /// Simulates the falling on land.
    /// </summary>
	void Update()
    {
        if ( t >= 0.0f ) // falling
        {
            // t runs at 3 per second up to 0.75, then at 5, so the motion takes about 0.25 + 0.05
            // = 0.3 seconds.
            if ( t < 0.75f )
                t += Time.deltaTime * 3;
            else
                t += Time.deltaTime * 5;
            
            if ( t > 1 )
                t = 1;

            transform.position = Vector3.Lerp( pos_src, pos_dest, t );
            transform.localScale = Vector3.Lerp( scale_src, scale_dest, t );                        
            
            transform.renderer.material.color = new Color( transform.renderer.material.color.r,
                                                           transform.renderer.material.color.g,
                                                           transform.renderer.material.color.b,
                                                           Mathf.Lerp( alpha_src, alpha_dest, t ) );

            // -100 is the finished state; the "> -100" test below keeps it from counting up again.
            if ( t == 1 )
                t = -100.0f;
        }
        else if ( t > -100 ) // waiting for the delay first
        {
            t += Time.deltaTime;
        }
	}

    #region Additional Methods

    public void SetCompleted( bool completed )
    {
        // 0.99 makes the next Update clamp t to 1, snapping to the final pose and stopping.
        if ( completed )
            t = 0.99f;
    }

    #endregion
}
