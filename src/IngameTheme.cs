/*
 * Runs one scrolling theme. It positions parallax layers against the camera, makes the camera
 * follow and zoom out with the frog, and spawns pooled moving objects such as clouds, stars,
 * birds, on-water items, powerups, mystery boxes and lava stones. Restart, called directly or
 * through RestartDelayed, has to run first, because it looks up cameraNoZoom, which UpdateCamera
 * and InitSteg use. Outside code calls UpdateTheme with the frog's position and its change; that
 * call moves the camera and water and runs GenerateObjects. LateUpdate then scrolls the textures
 * and layers to match the camera. Objects come from pools, picked by GetRandomNotVisibleObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IngameTheme : GUIBar
{
	#region Enums

	/// <summary>
	/// Chooses the lava stone rule in GenerateObjects: sea spawns them in bands that get denser,
	/// mountain spawns them at a fixed spacing.
	/// </summary>
	public enum eIngameThemeType
	{
		sea,
		mountain,
	}

	#endregion
	
	#region Constants

	/// <summary>
	/// Passed as the first speed argument to the IngameMovingObject Create calls. Each kind of
	/// object gets its own value.
	/// </summary>
	private const float LAYER_SPEED_MOUNTAIN = 0.01f;
	private const float LAYER_SPEED_FARWATEROBJECT = 0.02f;
	private const float LAYER_SPEED_CLOUD = 0.02f;
	private const float LAYER_SPEED_STAR = 0.5f; 
	private const float LAYER_SPEED_SPLASH = 0.2f; 
	private const float LAYER_SPEED_ONWATERINGAMEOBJECT = 0.5f; 
	private const float LAYER_SPEED_FLYINGINGAMEOBJECT = 0.7f;
	private const float LAYER_SPEED_MYSTERYBOX = 0.7f;
	private const float LAYER_SPEED_WINGSUIT = 0.7f;
	private const float LAYER_SPEED_SURF = 0.7f;
	private const float LAYER_SPEED_LAVASTONE = 0.3f;

	/// <summary>
	/// Second, static speed arguments for the same Create calls. The MIN and MAX pairs are random
	/// ranges, for example -700 to -300 for a mystery box.
	/// </summary>
	private const float LAYER_STATICSPEED_CLOUD = 5f;
	private const float LAYER_STATICSPEED_SPLASH = 100f;
	private const float LAYER_STATICSPEED_ONWATERINGAMEOBJECT = 0f;
	private const float STATIC_SPEED_FLYINGINGAMEOBJECT = 30f;
	private const float STATIC_SPEED_MYSTERYBOX_MIN = -700f;
	private const float STATIC_SPEED_MYSTERYBOX_MAX = -300f;
	private const float STATIC_SPEED_MAGNET_MIN = -400f;
	private const float STATIC_SPEED_MAGNET_MAX = -200f;
	private const float STATIC_SPEED_WINGSUIT = 50f;
	private const float STATIC_SPEED_SURF = 50f;

	#endregion

	#region Vars

	/// <summary>
	/// Static, so every IngameTheme instance shares it. Restart clears it and GenerateObjects sets
	/// it, so the best-distance marker appears once per run.
	/// </summary>
	private static bool bestDistanceShowed = false;
	
	public eIngameThemeType Type;

	/// <summary>
	/// Added to the camera x when MoveLayers places the three layers. Restart sets it back to zero.
	/// </summary>
	[NonSerialized]
	public float themeOffset;

	public Transform Sky;
	
	public Transform Clouds;
	public Transform FlyingObjects;
	
	public Transform FarWaterObjects;
	
	public Transform Water;
	public Water DynamicWater;
	public Transform UnderWater1;
	public Transform UnderWater2;
	
	public Transform Mountains;
	
	public WaterSplash WaterSplash;
	public List<IngameMovingObject> FarWaterObjectList = new List<IngameMovingObject>();
	public List<IngameMovingObject> CloudList = new List<IngameMovingObject>();
	public List<IngameMovingObject> StarList = new List<IngameMovingObject>();
	public List<IngameMovingObject> StarGoldList = new List<IngameMovingObject>();
	public List<IngameMovingObject> MountainList = new List<IngameMovingObject>();
	public List<IngameMovingObject> OnWaterHelperIngameObjectList_mines = new List<IngameMovingObject>();
	public List<IngameMovingObject> OnWaterHelperIngameObjectList_bubbles = new List<IngameMovingObject>();
	public List<IngameMovingObject> OnWaterHelperIngameObjectList_others = new List<IngameMovingObject>();
	public List<IngameMovingObject> OnWaterEnemyIngameObjectList = new List<IngameMovingObject>();
	public List<IngameMovingObject> FlyingIngameObjectList = new List<IngameMovingObject>();
	public List<IngameMovingObject> MysteryBoxList = new List<IngameMovingObject>();
	public List<IngameMovingObject> PowerupList = new List<IngameMovingObject>();
	public List<IngameMovingObject> WingsuitList = new List<IngameMovingObject>();
	public List<IngameMovingObject> SurfList = new List<IngameMovingObject>();
	public List<IngameMovingObject> LavaStoneList = new List<IngameMovingObject>();
	public Transform OnWaterIngameObjects;
	
	public Transform Layer_Background;
	public Transform Layer_Foreground;
	public Transform Layer_InAir;
	public Vector3 DynamicWaterLayerOffset;

	public LauchMachine lauchMachine;
	
	public PackedSprite StartScene_Top;
	public PackedSprite StartScene_PlantLeft;
	public PackedSprite StartScene_PlantRight;
	public PackedSprite StartScene_Steg;

	public GameObject ThemeChangeMountain;

	public IngameMovingObject BestDistanceComp;
	public GameObject ThemeChangeStoneExplosionPrefab;
	private GameObject themeChangeExplosion;

	public float shakeTime = 0f;
	public float shakeAmount = 0f;
	
	/// <summary>
	/// Spawn bookmarks. A kind of object spawns again only after the frog has moved a set distance
	/// past its bookmark. The random starting x values delay the first spawn: a mystery box
	/// bookmark of 10000 to 40000 with a threshold of 10000 means the first box needs frog x above
	/// 20000 to 50000.
	/// </summary>
	private Vector3 lastCloudPos = Vector3.zero;
	private Vector3 lastStarPos = Vector3.zero;
	private float lastFarWaterObjectPos = 0f;
	private float lastMountainPos = 0f;
	private float lastOnWaterIngameObjectPos = 0f;
	/// <summary>
	/// Field initializers run only once per instance, so ResetVariables draws these random starts
	/// again on each restart.
	/// </summary>
	private Vector3 lastFlyingIngameObjectPos = new Vector3(UnityEngine.Random.Range(15000, 25000), 0f, 0f);
	private Vector3 lastMysteryBoxPos = new Vector3(UnityEngine.Random.Range(10000f, 40000f), 0f, 0f);
	private Vector3 lastPowerupPos = new Vector3(UnityEngine.Random.Range(10000f, 20000f), 0f, 0f);
	private Vector3 lastWingsuitPos = new Vector3(UnityEngine.Random.Range(10000, 15000), 0f, 0f);
	private Vector3 lastSurfPos = new Vector3(UnityEngine.Random.Range(13000, 20000), 0f, 0f);
	private float lastWaterStaticSplash = 0f;
	private float lastLavaStonePos = 0;

	/// <summary>
	/// Base spacing between stars. Restart sets it to 200, or to 100 when the double-stars mystery
	/// box is active.
	/// </summary>
	private float starsDistance;

	private Camera cameraNoZoom;
	
	private float bestDistance;
	
	#endregion
	
	#region Unity
	
	/// <summary>
	/// A coroutine, so it does nothing unless started with StartCoroutine. It waits for one fixed
	/// update and then restarts.
	/// </summary>
	public IEnumerator RestartDelayed(bool firstTheme)
	{
		yield return new WaitForFixedUpdate();
		
		Restart(firstTheme);
	}

	/// <summary>
	/// Clears every spawn bookmark and draws new random delays. lastWaterStaticSplash is left
	/// unchanged.
	/// </summary>
	public void ResetVariables()
	{
		lastFarWaterObjectPos = 0f;
		lastMountainPos = 0f;
		lastOnWaterIngameObjectPos = 0f;
		lastLavaStonePos = 0f;
		lastCloudPos = Vector3.zero;
		lastStarPos = Vector3.zero;
		lastMysteryBoxPos = new Vector3(UnityEngine.Random.Range(10000f, 40000f), 0f, 0f);
		lastPowerupPos = new Vector3(UnityEngine.Random.Range(10000f, 20000f), 0f, 0f);
		lastWingsuitPos = new Vector3(UnityEngine.Random.Range(10000, 15000), 0f, 0f);
		lastSurfPos = new Vector3(UnityEngine.Random.Range(13000, 20000), 0f, 0f);
		lastFlyingIngameObjectPos = new Vector3(UnityEngine.Random.Range(15000, 25000), 0f, 0f);
	}

	/// <summary>
	/// The order matters. The camera lookup must come before InitSteg, which moves cameraNoZoom.
	/// GenerateStartObjects must come before the first UpdateTheme so that call sees the start
	/// bookmarks. If no object is named IngameCameraNoZoom, the lookup fails here.
	/// </summary>
	public void Restart(bool firstTheme)
	{
		ResetVariables();
		
		themeOffset = 0f;
		
		cameraNoZoom = GameObject.Find("IngameCameraNoZoom").camera;

		positionThis();
		
		WaterSplash.OnGameStart();

		// Only the first theme sets up the start scene: camera zoom, launch machine, start
		// objects.
		if (firstTheme)
		{
			Camera.main.orthographicSize = this.cameraNoZoom.orthographicSize;
			transform.position = new Vector3(0, -GfxSettings.Instance().GetScreenHeight() / 2f, 0f);
			InitSteg();

			if(lauchMachine != null)
			{
				lauchMachine.Init();
			}
			
			// Puts the theme-change mountain at x -10000, well behind the start.
			if(ThemeChangeMountain != null)
				ThemeChangeMountain.transform.position = new Vector3(-10000, 0, 0);

			GenerateStartObjects();
			UpdateTheme(Vector3.zero, Vector3.zero);
		}
		
		starsDistance = 200f;
		// A smaller distance means stars spawn twice as often.
		if (Gamelogic.Me.saveData.Mysterybox_DoubleStars > 0)
			starsDistance = 100f;

		// Puts the best-distance marker at x -100000 until GenerateObjects shows it.
		this.BestDistanceComp.transform.localPosition = new Vector3(-100000, this.BestDistanceComp.transform.localPosition.y, this.BestDistanceComp.transform.localPosition.z);
		bestDistance = Gamelogic.Me.saveData.BestDistance;
		bestDistanceShowed = false;
	}

	/// <summary>
	/// At most every 0.1 seconds of game time, makes a splash in the dynamic water with random
	/// values.
	/// </summary>
	private void Update()
	{
		if (Time.time - lastWaterStaticSplash > 0.1f)
		{
			lastWaterStaticSplash = Time.time;
			float splashX = GfxSettings.Instance().GetScreenWidth() / 2; //half of the screen
			DynamicWater.Splash(UnityEngine.Random.Range(50, 150), UnityEngine.Random.Range(0.5f, 1f));
		}
	}
	
	/// <summary>
	/// LateUpdate runs after every Update in the frame, so the layers use the camera position that
	/// any Update-time UpdateTheme call has just set.
	/// </summary>
	private void LateUpdate()
	{
		MoveLayers();
	}

	public void UpdateTheme(Vector3 froggyPos, Vector3 froggyPosChange)
	{
		// Relies on the order of the State enum: every state from Fly onward moves the water and
		// camera.
		if (Gamelogic.GameMode.state >= GameMode.State.Fly)
		{
			DynamicWater.Displace(froggyPosChange.x);
			UpdateCamera(froggyPos);
		}
		
		// New objects spawn only while the distance within each CHANGE_THEME_DISTANCE span is
		// below 1950. For the rest of the span the theme spawns nothing new.
		if (Gamelogic.Instance.Froggy.GetDistance() % GameMode.CHANGE_THEME_DISTANCE < 1950f)
			GenerateObjects(froggyPos, froggyPosChange);
	}
	
	/// <summary>
	/// Stores a shake strength and its start time. UpdateCamera then reduces the strength each
	/// frame.
	/// </summary>
	public void ShakeCamera(float shake)
	{
		shakeAmount = shake;
		shakeTime = Time.time;
	}

	/// <summary>
	/// Example with originalSize 400 and frog y 600: size becomes 400 + (600-200)*0.5 = 600. That
	/// is below the maximum of 720, so the camera y offset is 200. If 600 is smaller than the
	/// current zoom, size only moves part of the way there this frame, so zooming in is smooth
	/// while zooming out is instant. At frog y 1000, size would be 800: the y offset is 400 but
	/// size is capped at 720, so the camera keeps rising after it stops zooming out.
	/// </summary>
	private void UpdateCamera(Vector3 froggyPos)
	{
		float originalSize = this.cameraNoZoom.orthographicSize;
		float maxSize = originalSize * 1.8f;
		Vector3 cameraNoZoomOffset = Vector3.zero;
		
		float size = originalSize + Mathf.Max(froggyPos.y - 200f, 0f) * 0.5f;

		if (size < maxSize)
		{
			if (size < Camera.main.orthographicSize)
				size = Mathf.Lerp(Camera.main.orthographicSize, size, Time.deltaTime);
 
			cameraNoZoomOffset.y = size - originalSize;
		}
		else
		{
			float surplus = size - maxSize;

			cameraNoZoomOffset.y = size - originalSize;
			size = maxSize;
		}
		
		// Keeps the frog left of centre by a sixth of the screen width, and moves further right as
		// the camera zooms out.
		cameraNoZoomOffset.x = froggyPos.x + GfxSettings.Instance().GetScreenWidth() / 6f + (size - originalSize);
		cameraNoZoomOffset.z = -1500f;

		if (shakeAmount > 0f)
		{
			// Each frame the strength is multiplied by 1 - 2*deltaTime. At deltaTime 0.02 that is
			// 0.96. Below 1 it is set to 0.
			shakeAmount *= (1f-Time.deltaTime * 2f);
			if (shakeAmount < 1f) shakeAmount = 0f;
		}
	
		Camera.main.orthographicSize = size;
		Camera.main.transform.position = cameraNoZoomOffset;

		// The camera with no zoom follows only x. Its y stays at 0.
		this.cameraNoZoom.transform.position = new Vector3(cameraNoZoomOffset.x, 0f, cameraNoZoomOffset.z);
	}

	/// <summary>
	/// Texture offsets come from the camera x divided by a different span for each layer, so each
	/// scrolls at its own rate. The water texture repeats every 10000 units of camera x (2 *
	/// x/20000) and also drifts slowly over time. The underwater layers use spans of 6000 and 7000.
	/// </summary>
	private void MoveLayers()
	{
		Vector3 cameraPos = Camera.main.transform.position;
		this.Water.renderer.material.mainTextureOffset = new Vector2(2f * (cameraPos.x / 20000f) + Time.time * 0.005f, 0f);
		
		this.DynamicWater.renderer.material.mainTextureOffset = new Vector2(2f * (cameraPos.x / 20000f) + Time.time * 0.005f, 0f);
		this.DynamicWater.renderer.material.SetTextureOffset("_DecalTex", new Vector2(2f * (cameraPos.x / 15000f - Time.timeSinceLevelLoad / 100f), 0f));
		
		this.UnderWater1.renderer.material.mainTextureOffset = new Vector2(cameraPos.x / 6000f, 0f);
		this.UnderWater2.renderer.material.mainTextureOffset = new Vector2(cameraPos.x / 7000f, 0f);
		
		// Screen x is half the width (shift right by one), and screen y 0 is the bottom edge of
		// the screen in Unity screen space.
		Vector3 cameraMiddlePos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width >> 1, 0f, 0f));
		
		Layer_Background.position = new Vector3(themeOffset + cameraPos.x, -GfxSettings.Instance().GetScreenHeight() / 2f, Layer_Background.position.z);	
		// The foreground is parked at y -1000 until the Fly state, and after that it follows
		// the camera's vertical middle.
		Layer_Foreground.position = new Vector3(themeOffset + cameraPos.x, Gamelogic.GameMode.state >= GameMode.State.Fly ? cameraMiddlePos.y : -1000f, Layer_Foreground.position.z);	
		Layer_InAir.position = new Vector3(themeOffset + cameraPos.x, cameraMiddlePos.y, Layer_InAir.position.z);	
	}

	/// <summary>
	/// Sets up the layout for the current screen height. With a height of 768, the water layer
	/// offset y is -384 + 230 = -154, and the sky is stretched to 768 units tall.
	/// </summary>
	private void positionThis()
	{
		float screenHeight = GfxSettings.Instance().GetScreenHeight();

		this.DynamicWaterLayerOffset = new Vector3(DynamicWater.transform.position.x, -screenHeight / 2 + 230f, DynamicWater.transform.position.z);

		Sky.localScale = new Vector3(Sky.localScale.x, screenHeight, 1f);
		
		Vector3 cameraMiddlePos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 0f, 0f));

		Layer_Background.position = new Vector3(this.transform.position.x, -Screen.height / 2f, Layer_Background.position.z);
		Layer_Foreground.position = new Vector3(this.transform.position.x, -1000f, Layer_Foreground.position.z);
		Layer_InAir.position = new Vector3(this.transform.position.x, cameraMiddlePos.y, Layer_InAir.position.z);
	}
	
	#endregion 
	
	/// <summary>
	/// Puts both cameras at (0, 140) with the main camera's z. It then places the start-scene
	/// sprites relative to the left screen edge, camera x minus half the width. With a width of
	/// 1024, the left plant lands at x -522. Each sprite is optional and is skipped when null.
	/// </summary>
	private void InitSteg()
	{
		Transform camera = Camera.main.transform;
		Vector3 camPos = Camera.main.transform.position;
		float x = 0;
		float y = 140f;
		
		Vector3 cameraPos = new Vector3(x, y, camPos.z);
		
		cameraNoZoom.transform.position = cameraPos;
		camera.position = cameraPos;

		Vector3 cameraMiddlePos = Camera.main.transform.position;

		float halfScreenWidth = GfxSettings.Instance().GetScreenWidth() / 2f;
		float halfScreenHeight = GfxSettings.Instance().GetScreenHeight() / 2f;
		
		if(this.StartScene_PlantLeft != null)
		this.StartScene_PlantLeft.transform.localPosition = new Vector3(cameraMiddlePos.x - halfScreenWidth - 10f, cameraMiddlePos.y - 3f, -401f);
		if(this.StartScene_PlantRight != null)
		this.StartScene_PlantRight.transform.localPosition = new Vector3(cameraMiddlePos.x - halfScreenWidth + 553f, cameraMiddlePos.y - 3f, -401f);
		// The z depth comes from the value of STATIC_SPEED_MAGNET_MIN, which is -400.
		if(this.StartScene_Steg != null)
		this.StartScene_Steg.transform.localPosition = new Vector3(cameraMiddlePos.x - halfScreenWidth + this.StartScene_Steg.width / 2f + 100f, cameraMiddlePos.y + this.StartScene_Steg.height / 2f, STATIC_SPEED_MAGNET_MIN);
		if(this.StartScene_Top != null)
		this.StartScene_Top.transform.localPosition = new Vector3(cameraMiddlePos.x - halfScreenWidth - 3f, cameraMiddlePos.y + halfScreenHeight + halfScreenHeight + 10f, STATIC_SPEED_MAGNET_MIN);
		
		if(this.lauchMachine != null)
		this.lauchMachine.transform.localPosition = new Vector3(cameraMiddlePos.x - halfScreenWidth + 315f, cameraMiddlePos.y + 375f, STATIC_SPEED_MAGNET_MIN);
	}

	/// <summary>
	/// Places one far-water object, one mountain and one cloud near the start. The bookmarks are
	/// set far back, so the next GenerateObjects call with the frog at the origin spawns again. Far
	/// water qualifies because 0 + 50000 &gt; 35000, and the cloud because its distance of 10000
	/// &gt; 8000. The mountain follows once frog x goes above 0.
	/// </summary>
	public void GenerateStartObjects()
	{
		this.lastFarWaterObjectPos = -50000f;
		IngameMovingObject farWaterObject = GetRandomNotVisibleObject(this.FarWaterObjectList);
		farWaterObject.Create(LAYER_SPEED_FARWATEROBJECT);
		farWaterObject.transform.position = new Vector3(UnityEngine.Random.Range(-200, 700) + this.Layer_Background.position.x, farWaterObject.transform.position.y, farWaterObject.transform.position.z);
		
		this.lastMountainPos = -30000f;
		IngameMovingObject mountain = GetRandomNotVisibleObject(this.MountainList);
		mountain.Create(LAYER_SPEED_MOUNTAIN);
		mountain.transform.position = new Vector3(UnityEngine.Random.Range(0, 300) + this.Layer_Background.position.x, mountain.transform.position.y, mountain.transform.position.z);

		this.lastCloudPos = new Vector3(-10000, 0, 0);
		IngameMovingObject cloud = GetRandomNotVisibleObject(CloudList);
	
		if(cloud != null)
		{
			cloud.CreateCloud(Vector3.zero, Vector3.zero, LAYER_STATICSPEED_CLOUD, LAYER_STATICSPEED_CLOUD);
			cloud.transform.position = new Vector3(UnityEngine.Random.Range(-300, 500) + this.Layer_Background.position.x, UnityEngine.Random.Range(400, 700f), cloud.transform.position.z);
		}
	}
	
	/// <summary>
	/// Each block below compares the frog position with its own bookmark and, when the threshold is
	/// passed, moves the bookmark and takes a free object from the pool. A null result means the
	/// pool has no free object, and nothing spawns.
	/// </summary>
	private void GenerateObjects(Vector3 froggyPos, Vector3 froggyPosChange)
	{
		float distance = Gamelogic.Instance.Froggy.GetDistance();
		
		if (froggyPos.x - lastMountainPos > 30000f)
		{
			// The random offset makes the next mountain gap between 25000 and 35000 of frog x.
			lastMountainPos = froggyPos.x + UnityEngine.Random.Range(-5000f, 5000);
			// Unlike the other spawns, this result is used without a null check.
			GetRandomNotVisibleObject(MountainList).Create(LAYER_SPEED_MOUNTAIN);
		}
		
		if (froggyPos.x - lastFarWaterObjectPos > 35000f)
		{
			lastFarWaterObjectPos = froggyPos.x;
			IngameMovingObject farWaterObject = GetRandomNotVisibleObject(FarWaterObjectList);

			if (farWaterObject != null)
			{
				farWaterObject.Create(LAYER_SPEED_FARWATEROBJECT);
			}
		}

		// Clouds use the full 3D distance, so climbing also counts toward the 8000.
		if (Vector3.Distance(froggyPos, lastCloudPos) > 8000f)
		{
			lastCloudPos = froggyPos;
			IngameMovingObject cloud = GetRandomNotVisibleObject(CloudList);
	
			if(cloud != null)
				cloud.CreateCloud(froggyPos, froggyPosChange, LAYER_SPEED_CLOUD, LAYER_STATICSPEED_CLOUD);
		}

		// At upward speed 500 or less the factor is 1. At 800 or more it reaches its lower limit
		// of 0.7. For example, spacing of 200 shrinks to 140 for a fast-rising frog.
		float mod = Mathf.Clamp(1f - (Gamelogic.Instance.Froggy.GetSpeedY() - 500f) / 1000f, 0.7f, 1f);

		if (UnityEngine.Vector3.Distance(froggyPos, lastStarPos) > starsDistance * mod)
		{
			lastStarPos = froggyPos;
			// The StarBoost upgrade value is used as the chance that a star comes from the gold
			// pool.
			IngameMovingObject star = GetRandomNotVisibleObject(UnityEngine.Random.value < Gamelogic.Me.upgrades[Upgrade.Type.StarBoost].Value ? StarGoldList : StarList);

			if (star != null)
			{
				star.CreateStar(froggyPos, froggyPosChange, LAYER_SPEED_STAR, 0f);
			}
		}

		// In any other state the spacing stays 0, so a bird spawns on every call once frog x
		// passes the bookmark and a bird is free.
		float flyingObjectsDistance = 0f;
		if (Gamelogic.GameMode.state == GameMode.State.Wingsuit)
		{
			flyingObjectsDistance = 300f;
		}
		else if(Gamelogic.GameMode.state == GameMode.State.Fly)
		{
			flyingObjectsDistance  = 4000f;
		}
		else if(Gamelogic.GameMode.state == GameMode.State.Surf)
		{
			flyingObjectsDistance = 10000f;
		}

		if (froggyPos.x - lastFlyingIngameObjectPos.x > flyingObjectsDistance)
		{
			lastFlyingIngameObjectPos = froggyPos + Vector3.right * UnityEngine.Random.Range(-500, 500);
			IngameMovingObject bird = GetRandomNotVisibleObject(FlyingIngameObjectList);
	
			if(bird != null)
				bird.CreateBird(froggyPos, froggyPosChange, LAYER_SPEED_FLYINGINGAMEOBJECT, STATIC_SPEED_FLYINGINGAMEOBJECT);
		}
			
		// On-water objects get closer together as the distance grows: 9000 below distance 200,
		// down to 3000 at 3000 and beyond.
		float onWaterDistance = 0f;
		if (distance < 200f)
		{
			onWaterDistance = 9000;
		} 
		else if (distance < 500f)
		{
			onWaterDistance = 6000;
		}
		else if (distance < 3000f)
		{
			onWaterDistance = 4000f;
		} 
		else
		{
			onWaterDistance = 3000;
		}

		if (froggyPos.x - lastOnWaterIngameObjectPos > onWaterDistance)
		{
			// A roll below enemyRate takes an object from the three helper pools. Otherwise the
			// object comes from OnWaterEnemyIngameObjectList. At distance 100 that is 90% helpers.
			// In Surf the rate is 0, so only the enemy pool is used, with a wider bookmark offset.
			float enemyRate = 70f;
			if (distance < 300f)
			{
				enemyRate = 90f;
			}
			else if (distance < 1200f)
			{
				enemyRate = 70f;
			}
			else if (distance < 2300f)
			{
				enemyRate = 50f;
			}
			else if (distance < 3500f)
			{
				enemyRate = 30f;
			}
			else
			{
				enemyRate = 10f;
			}

			if (Gamelogic.GameMode.state == GameMode.State.Surf)
			{
				enemyRate = 0;
				lastOnWaterIngameObjectPos = froggyPos.x + UnityEngine.Random.Range(-1500, 4000);
			}
			else
				lastOnWaterIngameObjectPos = froggyPos.x + UnityEngine.Random.Range(-1000, 1000);

			if (UnityEngine.Random.Range(0, 100) < enemyRate)
			{
				float rndHelper = UnityEngine.Random.value;

				// Splits the roll into bands: bubbles below 0.2 + upgrade, mines up to a further
				// 0.1 + upgrade, and the other helpers for the rest. With both upgrades at 0, a
				// roll of 0.25 picks a mine. An empty pool gets a band of zero.
				float treshold1 = 0.2f + Gamelogic.Me.upgrades[Upgrade.Type.MoreBubbles].Value;
				if(OnWaterHelperIngameObjectList_bubbles.Count == 0)
					treshold1 = 0;
				
				float treshold2 = 0.1f + Gamelogic.Me.upgrades[Upgrade.Type.MoreMines].Value;
				if(OnWaterHelperIngameObjectList_mines.Count == 0)
					treshold2 = 0;
				
				IngameMovingObject obj = null;

				if (rndHelper < treshold1)
				{
					obj = GetRandomNotVisibleObject(OnWaterHelperIngameObjectList_bubbles);
				}
				else if (rndHelper < treshold1 + treshold2)
				{
					obj = GetRandomNotVisibleObject(OnWaterHelperIngameObjectList_mines);
				}
				else
				{
					obj = GetRandomNotVisibleObject(OnWaterHelperIngameObjectList_others);
				}
				

				if (obj != null)
				{
					obj.Create(LAYER_SPEED_ONWATERINGAMEOBJECT);

					PackedSprite sprite = obj.transform.GetComponent<PackedSprite>();

					// Resets the sprite to its first animation state, but only if it has
					// animations.
					if (sprite.animations != null && sprite.animations.Length > 0)
						sprite.SetState(0);
				}
			}
			else
			{
				IngameMovingObject obj = GetRandomNotVisibleObject(OnWaterEnemyIngameObjectList);

				if (obj != null)
				{
					obj.Create(LAYER_SPEED_ONWATERINGAMEOBJECT);
				}
			}
		}

		// Powerups get further apart with distance: 8500 below 2000, 16000 below 3000, then 30000.
		float powerupDistance = 8500f;
		if (distance < 2000f)
		{
			powerupDistance = 8500f;
		}
		else if (distance < 3000f)
		{
			powerupDistance = 16000f;
		}
		else
		{
			powerupDistance = 30000f;
		}
		
		if (froggyPos.x - lastPowerupPos.x > powerupDistance)
		{
			lastPowerupPos = froggyPos + Vector3.right * UnityEngine.Random.Range(-1000, 1000);
			IngameMovingObject powerup = GetRandomNotVisibleObject(PowerupList);
	
			if(powerup != null)
				powerup.CreatePowerUp(froggyPos, froggyPosChange, LAYER_SPEED_MYSTERYBOX, UnityEngine.Random.Range(STATIC_SPEED_MAGNET_MIN, STATIC_SPEED_MAGNET_MAX));
		}


		// Mystery boxes get further apart with distance: 10000 below 2000, 20000 below 3000, then
		// 40000.
		float mysteryBoxDistance = 10000f;
		if (distance < 2000f)
		{
			mysteryBoxDistance = 10000;
		}
		else if (distance < 3000f)
		{
			mysteryBoxDistance = 20000f;
		}
		else
		{
			mysteryBoxDistance = 40000f;
		}
		
		if (froggyPos.x - lastMysteryBoxPos.x > mysteryBoxDistance)
		{
			lastMysteryBoxPos = froggyPos + Vector3.right * UnityEngine.Random.Range(0, 3000);
			IngameMovingObject mysteryBox = GetRandomNotVisibleObject(MysteryBoxList);
	
			if(mysteryBox != null)
				mysteryBox.CreateMysteryBox(froggyPos, froggyPosChange, LAYER_SPEED_MYSTERYBOX, UnityEngine.Random.Range(STATIC_SPEED_MYSTERYBOX_MIN, STATIC_SPEED_MYSTERYBOX_MAX));
		}

		// In the sea theme, lava stones appear only in the last 500 of each 2000 of distance while
		// flying, and they get denser toward the end. Spacing is 3500 at 1500 and 3500 - 998 =
		// 2502 at 1999.
		if (Type == eIngameThemeType.sea && distance % 2000f > 1500f && Gamelogic.GameMode.state == GameMode.State.Fly)
		{
			if (froggyPos.x - this.lastLavaStonePos > 3500f - (distance % 2000f - 1500f) * 2f)
			{
				this.lastLavaStonePos = froggyPos.x + UnityEngine.Random.Range(-500, 500);
				IngameMovingObject stone = GetRandomNotVisibleObject(LavaStoneList);
				if (stone != null)
					stone.CreateLavaStone(froggyPos, froggyPosChange, LAYER_SPEED_LAVASTONE);
			}
		}
		
		// In the mountain theme, one stone spawns about every 10000 of frog x while flying, with
		// the bookmark moved by up to 1000 either way.
		if (Type == eIngameThemeType.mountain && froggyPos.x - this.lastLavaStonePos > 10000f && Gamelogic.GameMode.state == GameMode.State.Fly)
		{
			this.lastLavaStonePos = froggyPos.x + UnityEngine.Random.Range(-1000, 1000);
			IngameMovingObject stone = GetRandomNotVisibleObject(LavaStoneList);
			if (stone != null)
				stone.CreateLavaStone(froggyPos, froggyPosChange, LAYER_SPEED_LAVASTONE);
		}

		// Shows the marker once per run, starting 8 distance units before the stored best. This
		// needs a best above 0.
		if (!bestDistanceShowed && bestDistance > 0f && Gamelogic.Instance.Froggy.GetDistance() + 8f > bestDistance)
		{
			bestDistanceShowed = true;
			BestDistanceComp.Create(1f, 0f);
		}
	}
	
	/// <summary>
	/// Collects the indexes of pool members that are not visible and returns one at random with
	/// equal odds. Returns null when the list is empty or every member is visible.
	/// </summary>
	private IngameMovingObject GetRandomNotVisibleObject(List<IngameMovingObject> objs)
	{
		List<int> notVisibleIndexes = new List<int>();

		for (int i = 0; i < objs.Count; i++)
		{
			if (!objs[i].isVisible)
			{
				notVisibleIndexes.Add(i);
			}
		}

		return notVisibleIndexes.Count > 0 ? objs[notVisibleIndexes[UnityEngine.Random.Range(0, notVisibleIndexes.Count)]] : null;
	}

	/// <summary>
	/// Starts the IngameMovingObject on the WaterSplash object, then sets the splash up for the
	/// given tap type.
	/// </summary>
	public void CreateWaterSplash(Frog.eTapType type)
	{
		WaterSplash.GetComponent<IngameMovingObject>().CreateSplash(LAYER_SPEED_SPLASH, LAYER_STATICSPEED_SPLASH);
		WaterSplash.Init(type);
	}
	
	/// <summary>
	/// Allows only one explosion at a time. When the Timer fires, it destroys the instance and
	/// clears the field, so the next call can create a new one.
	/// </summary>
	public void CreateThemeChangeExplosion(Vector3 pos)
	{
		if(themeChangeExplosion == null)
		{		
			this.themeChangeExplosion = GameObject.Instantiate(this.ThemeChangeStoneExplosionPrefab) as GameObject;
			this.themeChangeExplosion.transform.parent = this.transform;
			this.themeChangeExplosion.transform.position = pos;
			TimerManager.Instance.AddTimer(new Timer(1f, true, 1, () =>
			{
				UnityEngine.Object.Destroy(themeChangeExplosion);
				themeChangeExplosion = null;
			}));
		}
	}
}
