/*
 * Pooled scrolling object: Awake deactivates it, and one of the Create methods reactivates it just
 * past the right edge of the camera view at a chosen height. Each LateUpdate moves it left by the
 * camera's forward travel times layerSpeed plus a time-based staticSpeed. Optional steps apply
 * water height and angle from the current theme's DynamicWater, gravity, a magnet pull toward
 * Gamelogic.Instance.Froggy, and alignment to velocity. It then runs one circle test against the
 * player per spawn. Die returns it to the pool when it falls a screen width behind the camera or
 * when the magnet pull completes.
 */
using UnityEngine;

public class IngameMovingObject : MonoBehaviour
{
    public float ySpeedMin = 0f;
    public float ySpeedMax = 0f;
    public bool isAffectedByWaveHeight = false;
    public bool isAffectedByWaveAngle = false;
    public float rateAffectedByWaveAngle = 0f;
    public bool rotateToVelocity = false;
    public bool isAffectedByGravity = false;

    private Vector2 colliderOffset = Vector2.zero;

    /// <summary>
    /// Set to Screen.width in Awake. It serves both as the despawn distance behind the camera and
    /// in the spawn offset.
    /// </summary>
    private float screenWidth = 1000f;
    private float lastCamPos = 0f;
    private float layerSpeed = 0f;
    private float staticSpeed = 0f;
    private float ySpeed = 0f;
    /// <summary>
    /// Local y captured in Awake. It is the default spawn height and the baseline for the wave
    /// height.
    /// </summary>
    private float default_y = 0f;
    private float width = 0f;

    /// <summary>
    /// After Start this holds the squared sum of this object's and the player's radii. Zero turns
    /// the collision test off.
    /// </summary>
    private float colliderRadiusSqr = 0f;
    /// <summary>
    /// Cleared by Create, so HandleObjectCollide fires at most once per spawn.
    /// </summary>
    private bool isCollisionHandled = false;

    [System.NonSerialized]
    public bool isVisible = false;
    [System.NonSerialized]
    public bool isInMagnet = false;
    [System.NonSerialized]
    public float magnetPercent = 0f;
    [System.NonSerialized]
    public Vector3 magnetStartPos = Vector3.zero;

    [System.NonSerialized]
    public bool isOnWaterObject = false;

    // Use this for initialization
    void Awake()
    {
        screenWidth = Screen.width;
        default_y = this.transform.localPosition.y;
        ySpeed = Random.Range(ySpeedMin, ySpeedMax);
        // Zero when there is no PackedSprite, so spawn offset and wave sampling then treat the
        // object as a point.
        width = (this.GetComponent<PackedSprite>() != null ? this.GetComponent<PackedSprite>().width : 0f);
        
        // The object stays inactive until a Create call.
        Die();
    }

    void Start()
    {
        if (this.GetComponent<IngameObject>() != null)
        {
            colliderRadiusSqr = this.GetComponent<IngameObject>().colliderRadius;
            // Froggy reports a squared radius, so the square root recovers it. For example, own
            // radius 20 with player value 900 gives (20+30)^2 = 2500.
            colliderRadiusSqr += Mathf.Sqrt(Gamelogic.Instance.Froggy.GetColliderRadiusSqr());
            // Stores the square of the summed radii, this one's and the player's, compared later
            // against squared distance.
            colliderRadiusSqr *= colliderRadiusSqr;

            colliderOffset = this.GetComponent<IngameObject>().colliderOffset;
        }
    }

    void LateUpdate()
    {
        if (!isVisible)
            return;

        //Camera move. layer speed.
        float camPos = Camera.main.transform.position.x;
        float camMoveX = camPos - lastCamPos;
        // When the camera moves back left, objects are not pushed back.
        if (camMoveX < 0f) camMoveX = 0f;
        lastCamPos = camPos;
        float movey_ByLVComp = 1f;
        Vector3 pos = this.transform.position;

        //Process wave height.
        if (isAffectedByWaveHeight)
        {
            float yDiff = Gamelogic.GameMode.GetCurrentTheme().DynamicWater.GetHeightDiff(pos.x - camPos);
            // The y difference to the baseline is removed in the same step, so the new y is parent
            // y + default_y + yDiff - ySpeed*dt*2. The object rides the water rather than
            // drifting.
            pos -= new Vector3(camMoveX * layerSpeed + staticSpeed * Time.deltaTime * movey_ByLVComp * 2f, ySpeed * Time.deltaTime * movey_ByLVComp * 2f + (pos.y - (this.transform.parent.position.y + default_y) - yDiff), 0f);
        }
        else
        {
            // For example, a camera move of 10 with layerSpeed 0.5, plus staticSpeed 100 at dt
            // 0.02, shifts x left by 5 + 4 = 9.
            pos -= new Vector3(camMoveX * layerSpeed + staticSpeed * Time.deltaTime * movey_ByLVComp * 2f, ySpeed * Time.deltaTime * movey_ByLVComp * 2f, 0f);
        }
        //Process gravity.
        if (isAffectedByGravity)
        {
            // Because y is reduced by ySpeed, the direction of this change follows the sign of
            // Gamelogic.Gravity. It is scaled by layerSpeed.
            ySpeed -= Gamelogic.Gravity * Time.deltaTime * layerSpeed;
        }
        //Check leaving screen.
        if (pos.x < camPos - screenWidth)
        {
            // The object is culled once it is more than screenWidth behind the camera x.
            Die();
        }
        //Process magnet.
        if (isInMagnet)
        {
            // The position at the first magnet frame becomes the lerp start.
            if (magnetStartPos == Vector3.zero)
            {
                magnetStartPos = pos;
            }
            // fixedDeltaTime is used, so progress per rendered frame is constant. At 0.02 each
            // frame adds 0.04, and 0.95 is reached after 24 frames.
            magnetPercent += Time.fixedDeltaTime * 2f;
            if (magnetPercent >= 0.95f)
            {
                Die();
            }
            else
            {
                Vector3 froggyPos = Gamelogic.Instance.Froggy.transform.position;
                // The object takes the player's z while being pulled.
                pos = new Vector3(Mathf.Lerp(magnetStartPos.x, froggyPos.x, magnetPercent), Mathf.Lerp(magnetStartPos.y, froggyPos.y, magnetPercent), froggyPos.z);
            }
        }
        //Process wave angle.
        if (isAffectedByWaveAngle)
        {
            // The tilt averages the wave angles under the left and right edges, each measured from
            // the camera x, then scales by rateAffectedByWaveAngle.
            float angleLeft = Gamelogic.GameMode.GetCurrentTheme().DynamicWater.GetWaveAngle(pos.x - width/2f - camPos);
            float angleRight = Gamelogic.GameMode.GetCurrentTheme().DynamicWater.GetWaveAngle(pos.x + width/2f - camPos);
            this.transform.rotation = Quaternion.Euler(0f, 0f, (angleLeft + angleRight) * 0.5f * rateAffectedByWaveAngle);
        }
        //Process rotate to velocity.
        if (rotateToVelocity)
        {
            // The direction is this frame's displacement. Its signed angle to Vector3.left is
            // scaled by Rad2Deg to give the z rotation.
            Vector3 velocity = (pos - this.transform.position).normalized;
            Vector3 standard = Vector3.left;
            this.transform.rotation = Quaternion.Euler(0f, 0f, Frog.SignedAngle(velocity, standard) * Mathf.Rad2Deg);
        }
        //Process collision check.
        if (isVisible && !isCollisionHandled)
        {
            // isVisible is checked again because a Die earlier in this frame clears it.
            // colliderRadiusSqr stays zero for objects without an IngameObject.
            if (colliderRadiusSqr > 0f)
            {
                float offSetX = pos.x + colliderOffset.x - Gamelogic.Instance.Froggy.GetPosX();
                float offSetY = pos.y + colliderOffset.y - Gamelogic.Instance.Froggy.GetPosY();
                float distSqr = offSetX * offSetX + offSetY * offSetY;
                // Squared distance is compared with the squared radius sum, so no square root is
                // taken.
                if (distSqr <= colliderRadiusSqr)
                {
                    isCollisionHandled = true;
                    Gamelogic.Instance.Froggy.HandleObjectCollide(this.gameObject);
                }
            }
        }

        // Position is written once, after all steps have worked on the local copy.
        this.transform.position = pos;
    }

    public void Create(float layerSpeed)
    {
        // The default staticSpeed is 0.
        Create(layerSpeed, 0f);
    }

    public void Create(float layerSpeed, float staticSpeed)
    {
        // The default height is the parent's y plus the local y captured in Awake.
        Create(layerSpeed, staticSpeed, this.transform.parent.position.y + default_y);
    }

    /// <summary>
    /// Resets per-spawn state and rolls a new ySpeed, so pooled objects reused after Die start
    /// fresh.
    /// </summary>
    public void Create(float layerSpeed, float staticSpeed, float y)
    {
        this.gameObject.SetActive(true);

        isVisible = true;
        isCollisionHandled = false;
        isInMagnet = false;
        ySpeed = Random.Range(ySpeedMin, ySpeedMax);
        
        // Half the stored screen width in pixels is converted to world units through
        // orthographicSize over half the screen height. For example, width 1000, height 500 and
        // size 250 give 500, and adding width places the object just off the right edge.
        float offsetFromEdge = screenWidth * 0.5f * (Camera.main.orthographicSize / (Screen.height * 0.5f));
        this.transform.position = new Vector3(Camera.main.transform.position.x + offsetFromEdge + width, y, this.transform.position.z);
        
        // Resetting lastCamPos keeps the first LateUpdate from seeing a camera jump.
        lastCamPos = Camera.main.transform.position.x;
        this.layerSpeed = layerSpeed;
        this.staticSpeed = staticSpeed;

        if (this.collider != null)
        {
            this.collider.enabled = true;
        }
    }

    public void CreateCloud(Vector3 froggyPos, Vector3 froggyPosChange, float layerSpeed, float staticSpeed)
    {
        // Only the y of the normalized movement widens the band. The band is clamped to 400 and
        // 1300.
        float min_y = Mathf.Max(froggyPos.y - froggyPosChange.normalized.y*200f, 400f);
        float max_y = Mathf.Min(froggyPos.y + froggyPosChange.normalized.y*300f, 1300f);

        Create(layerSpeed, staticSpeed, Random.Range(min_y, max_y));
    }

    public void CreateStar(Vector3 froggyPos, Vector3 froggyPosChange, float layerSpeed, float staticSpeed)
    {
        float min_y = Mathf.Max(froggyPos.y - 1000f, 50f);
        // Both bounds are floored at 50 before any swap.
        float max_y = Mathf.Max(froggyPos.y + 500f, 50f);
        if (min_y > max_y)
        {
            float temp = min_y;
            min_y = max_y;
            max_y = temp;
        }

        Create(layerSpeed, staticSpeed, Random.Range(min_y, max_y));
    }

    public void CreateBird(Vector3 froggyPos, Vector3 froggyPosChange, float layerSpeed, float staticSpeed)
    {
        float min_y = Mathf.Max(froggyPos.y - 400f, 200f);
        float max_y = Mathf.Min(froggyPos.y + 500f, 1500f);
        // When the clamps cross, for example player y -800 giving 200 and -300, the upper bound
        // becomes 400.
        if (max_y < min_y) max_y = min_y * 2f;
        if (min_y > max_y)
        {
            float temp = min_y;
            min_y = max_y;
            max_y = temp;
        }
        // Both bounds are shifted by the player's y again, so in that example the range is -600 to
        // -400.
        Create(layerSpeed, staticSpeed, Random.Range(min_y + froggyPos.y, max_y + froggyPos.y));

        Transform visual = this.transform.FindChild("visual");
        if (visual != null)
        {
            // Resets the child sprite to state 0 for each spawn.
            visual.GetComponent<PackedSprite>().SetState(0);
        }
    }

    public void CreateMysteryBox(Vector3 froggyPos, Vector3 froggyPosChange, float layerSpeed, float staticSpeed)
    {
        float min_y = Mathf.Max(froggyPos.y - 300f, 200f);
        float max_y = Mathf.Min(froggyPos.y + 400f, 1000f);
        if (min_y > max_y)
        {
            float temp = min_y;
            min_y = max_y;
            max_y = temp;
        }
        // Same band rules as CreatePowerUp: 300 below to 400 above the player, clamped to 200 and
        // 1000, then offset by the player's y.
        Create(layerSpeed, staticSpeed, Random.Range(min_y + froggyPos.y, max_y + froggyPos.y));
    }

    public void CreatePowerUp(Vector3 froggyPos, Vector3 froggyPosChange, float layerSpeed, float staticSpeed)
    {
        float min_y = Mathf.Max(froggyPos.y - 300f, 200f);
        float max_y = Mathf.Min(froggyPos.y + 400f, 1000f);
        if (min_y > max_y)
        {
            float temp = min_y;
            min_y = max_y;
            max_y = temp;
        }
        Create(layerSpeed, staticSpeed, Random.Range(min_y + froggyPos.y, max_y + froggyPos.y));
    }

    public void CreateLavaStone(Vector3 froggyPos, Vector3 froggyPosChange, float layerSpeed)
    {
        float min_y = Mathf.Max(froggyPos.y + 200f, 500f);
        float max_y = Mathf.Min(froggyPos.y + 500f, 1000f);
        if (min_y > max_y)
        {
            float temp = min_y;
            min_y = max_y;
            max_y = temp;
        }
        // Lava stones pick their own staticSpeed from 100 to 400.
        Create(layerSpeed, Random.Range(100f, 400f), Random.Range(min_y, max_y));
        this.transform.GetComponent<PackedSprite>().SetState(0);
    }

    public void CreateLavaStoneFarAway(Vector3 froggyPos, Vector3 froggyPosChange, float layerSpeed)
    {
        float min_y = Mathf.Max(froggyPos.y + 1000f, 1200f);
        float max_y = Mathf.Min(froggyPos.y + 2000f, 5000f);
        if (min_y > max_y)
        {
            float temp = min_y;
            min_y = max_y;
            max_y = temp;
        }
        // Distant stones drift slower, with staticSpeed from 20 to 100, in a higher band clamped
        // to 1200 and 5000.
        Create(layerSpeed, Random.Range(20f, 100f), Random.Range(min_y, max_y));
    }

    public void CreateSplash(float layerSpeed, float staticSpeed)
    {
        Create(layerSpeed, staticSpeed);
        // Overrides Create's position: the player's x relative to the camera in local space, at y
        // -50 and z 10.
        this.transform.localPosition = new Vector3(Gamelogic.Instance.Froggy.transform.position.x - Camera.main.transform.position.x, -50f, 10f);
    }

    /// <summary>
    /// Only resets scroll state. It does not activate the object or set isVisible, so LateUpdate
    /// skips it until that flag is set.
    /// </summary>
    public void CreateParticle(float layerSpeed)
    {
        lastCamPos = Camera.main.transform.position.x;
        this.layerSpeed = layerSpeed;
        staticSpeed = 0f;
    }

    /// <summary>
    /// Clears magnet state along with visibility, so the next spawn starts without a pull.
    /// </summary>
    public void Die()
    {
        isVisible = false;
        isInMagnet = false;
        magnetPercent = 0f;
        magnetStartPos = Vector3.zero;
        this.gameObject.active = false;
    }

    /// <summary>
    /// Disables only the collider. The distance-based test in LateUpdate does not use the collider.
    /// </summary>
    public void Inactivate()
    {
        if (this.collider != null)
        {
            this.collider.enabled = false;
        }
    }

    public void SetStaticSpeed(float newStaticSpeed)
    {
        staticSpeed = newStaticSpeed;
    }
}
