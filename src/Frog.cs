using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Frog : MonoBehaviour
{
	public Transform magnet;
	public Froggy visual_skeletal;
	public Transform ragdollPrefab;
	public Transform trailEffect;
	public Transform fx_jetpack;
	public Transform fx_jetpack_nuclear;
	
	private FroggyRagdoll visual_ragdoll;
	private CharacterController controller;
	
	private IngameTheme theme;
	private Vector3 position;
	private Vector3 velocity;
	private Vector3 starVelocity;
	private float distance;
	private float speed;
	private float max_speed;
	private float height;
	private float max_height;
	private float magnetUseTime = -1;
	private float lastBounceTime;
	private float lastTapTime;
	private float jetpackUseTime;
	private float airTime;
	private float surfTime;
	private bool alreadyCollidedThisFrame;
	private float lastSlowmoTimeReset;
	private float lastStarSoundPlayTime;
	private int lastStarSoundPlayPitch;
	private float sink_y;
	private int jetpackEffectState = -1;
	private float jumpAttempts;
	private bool surfFirstWaterTouched;
	private bool isSurfJumped;
	private float lastBigForceTime;
	private float lastBigForceDuration;
	private bool nuclearJetpackUsed;
	private bool themeChangeJetpackOn;
	
	private static bool isSpeedAchievementReported = false;
	private float bestDistance;
	private bool giveBackSurfAfterThemeChange;
	private float jetpackCapacity;
	private AudioSource magnetSound;
	private AudioSource jetpackSoundLoop;
	public AudioSource jetpackSoundStart;
	void Start()
	{
		controller = GetComponent<CharacterController>();
		OnMagnetUse(false);
		sink_y = -GfxSettings.Instance().GetScreenHeight() / 2 + 90;
	}
	
	private bool isTapDown;
	public void Init(IngameTheme t)
	{
		theme = t;
		
		CreateRagdoll();
		
		trailEffect.gameObject.SetActive(false);
		distance = 0;
		speed = 0;
		max_speed = 0;
		max_height = 0;
		airTime = 0;
		surfTime = 0;
		magnetUseTime = 0;
		jetpackUseTime = 0;
		lastBigForceTime = 0;
		lastBigForceDuration = 0;
		lastTapTime = 0;
		lastBounceTime = 0;
		nuclearJetpackUsed = false;
		themeChangeJetpackOn = false;
		bestDistance = Gamelogic.Me.saveData.BestDistance;
		jetpackCapacity = Gamelogic.Me.upgrades [Upgrade.Type.Jetpack].Value;
		EnableJetpackEffects(0);
		starVelocity = Vector3.zero;
		
		isBasicTutorialOn = false;
		basicTutorialHelpCount = 0;
		basicTutorialNeeded = 0;
	}
	
	public void Deinit()
	{
		Destroy(visual_ragdoll.gameObject);
		visual_ragdoll = null;
		OnMagnetUse(false);
		DestroyJetpackSound();
		enabled = false;
	}

	public void ChangeTheme(IngameTheme t)
	{
		theme = t;
		theme.ResetVariables();
	}

	public void OnThemeChangeStart()
	{
		themeChangeJetpackOn = true;
		theme.ShakeCamera(5);
		SoundManager.Instance.Play(SoundManager.SoundClips.Rock_smash, 1);
	}

	public void OnThemeChangeEnd()
	{
		themeChangeJetpackOn = false;
		velocity.x += 100 * Gamelogic.Me.upgrades [Upgrade.Type.ThrowPower].Level;
		velocity.y = 300 + 100 * Gamelogic.Me.upgrades [Upgrade.Type.ThrowPower].Level;
				
		if (giveBackSurfAfterThemeChange)
		{
			giveBackSurfAfterThemeChange = false;
			Gamelogic.GameMode.ChangeState(GameMode.State.Surf);
		}
	}

	public void SetFlipped(bool f)
	{
		visual_skeletal.SetFlipped(f);
	}

	public float GetPosX()
	{
		return position.x;
	}

	public float GetPosY()
	{
		return position.y;
	}

	public float GetColliderRadiusSqr()
	{
		return 5000;
	}

	public bool HasMoreJetpack()
	{
		return jetpackCapacity > jetpackUseTime;
	}

	public bool IsJetpacking()
	{
		return (HasMoreJetpack() &&
			Gamelogic.GameMode != null && Gamelogic.GameMode.hud != null && Gamelogic.GameMode.hud.jetpackOn) || themeChangeJetpackOn;
	}

	public float GetJetpackUseTime()
	{
		return jetpackUseTime;
	}

	public float GetDistance()
	{
		return distance;
	}

	public float GetHeight()
	{
		return height;
	}

	public float GetMaxHeight()
	{
		return max_height;
	}

	public float GetSpeed()
	{
		return speed;
	}

	public float GetMaxSpeed()
	{
		return max_speed;
	}

	public float GetSpeedY()
	{
		return Mathf.Abs(velocity.y);
	}

	public int GetAirTime()
	{
		return (int)airTime;
	}

	public int GetSurfTime()
	{
		return (int)surfTime;
	}

	public void ThrowFroggy(float f)
	{
		if (Gamelogic.GameMode.state != GameMode.State.Throw)
		{
			return;
		}

		if (Gamelogic.Me.saveData.JumpAttempts == 0)
		{
			basicTutorialNeeded = 100;
		}
		
		velocity = new Vector3(1.3f, 0.7f - Gamelogic.Me.upgrades [Upgrade.Type.ThrowPower].Level * 0.04f, 0) * (800 + 400 * f) * Gamelogic.Me.upgrades [Upgrade.Type.ThrowPower].Value;
		if (Gamelogic.Me.saveData.Mysterybox_ExtraThrowingPower > 0)
		{
			velocity *= 1.1f;
			Gamelogic.Me.saveData.Mysterybox_ExtraThrowingPower --;
		}
		if (Gamelogic.Me.saveData.Mysterybox_DoubleStars > 0)
		{
			Gamelogic.Me.saveData.Mysterybox_DoubleStars --;
		}
		Gamelogic.GameMode.ChangeState(GameMode.State.Fly);
		Gamelogic.GameMode.hud.SetComponentsVisible(true);
		Gamelogic.GameMode.hud.HideComponentsAfterThrow();
		Gamelogic.GameMode.hud.SetHandVisible(false);
		jumpAttempts = ++Gamelogic.Me.saveData.JumpAttempts;
		ChangeVisualAnimation(null, null);
		
		float force = Mathf.Lerp(40000, 300000, (float)Gamelogic.Me.upgrades[Upgrade.Type.ThrowPower].Level / Gamelogic.Me.upgrades[Upgrade.Type.ThrowPower].MaxLevel);
		Vector3 pos = visual_ragdoll.transform.position + new Vector3(-20, UnityEngine.Random.Range(-5f, 5f), 0);
		visual_ragdoll.AddForce(force, pos, 100f, 2f);
		Gamelogic.Instance.StartCoroutine(showTutorials());
	}

	private IEnumerator showTutorials()
	{
		if (Gamelogic.Me.upgrades[Upgrade.Type.Jetpack].Level > 0)
		{
			yield return Gamelogic.Instance.StartCoroutine(TutorialSystem.Instance.ShowTutorial(TutorialSystem.eType.jetpack));
		}
		if (Gamelogic.Me.upgrades[Upgrade.Type.Surf].Level > 0)
		{
			yield return Gamelogic.Instance.StartCoroutine(TutorialSystem.Instance.ShowTutorial(TutorialSystem.eType.surf));
		}
	}

	public void OnTapPress()
	{
		isTapDown = true;
		switch (Gamelogic.GameMode.state)
		{
		case GameMode.State.Fly:
			if (Time.time - lastTapTime > 0.5f) {
				lastTapTime = Time.time;
			}
			if (isBasicTutorialOn)
			{
				Gamelogic.GameMode.hud.SetHandVisible(false);
				basicTutorialHelpCount++;
				if (slowMoTime > 0)
				{
					slowMoTime = Time.realtimeSinceStartup - 1;
					UpdateSlowMotionEffects();
					lastTapTime = Time.time - 0.5f;
				}
			}
			HandleBounce ();
			break;
		case GameMode.State.Wingsuit:
			lastTapTime = Time.time;
			break;
		case GameMode.State.Surf:
			if (Time.time - lastTapTime < 0.2f)
				return;
			lastTapTime = Time.time;
			HandleBounceSurf();
			break;
		default:
			break;
		}
	}
	
	public void OnTapRelease()
	{
		isTapDown = false;
		switch (Gamelogic.GameMode.state)
		{
		default:
			break;
		}
	}

	public void OnFlick(Vector3 normalized)
	{
		switch (Gamelogic.GameMode.state)
		{
		default:
			break;
		}
	}

	public void OnMagnetUse(bool active)
	{
		if (magnetSound != null)
		{
			magnetSound.Stop();
			Destroy(magnetSound.gameObject);
			magnetSound = null;
		}
		if (active)
		{
			magnetSound = SoundManager.Instance.Play(SoundManager.SoundClips.magnet_loop, 0);
		}
		magnetUseTime = active ? 0 : -1;
		magnet.gameObject.active = active;
	}

	public bool isMagnetInUse()
	{
		return magnet.gameObject.active;
	}

	public void OnSurfing()
	{
		surfFirstWaterTouched = false;
	}

	public void SecondChanceThrow()
	{
		base.transform.position = new Vector3(base.transform.position.x, 0, base.transform.position.z);
		velocity = new Vector3(1.3f, 0.6f, 0) * 800 * Gamelogic.Me.upgrades [Upgrade.Type.ThrowPower].Value;
		Gamelogic.GameMode.ChangeState(GameMode.State.Fly);
		Gamelogic.GameMode.hud.SetComponentsVisible(true);
		Gamelogic.GameMode.hud.HideComponentsAfterThrow();
		ChangeVisualAnimation("indulas", delegate{
			ChangeVisualAnimation(null, null);
		});
	}

	public static float SignedAngle(Vector2 from, Vector2 to)
	{
		float cross = from.x * to.y - from.y * to.x;
		return Mathf.Atan2(cross, Vector2.Dot(from, to));
	}
	
	private float slowMoTime;
	private bool isMutedBeforeSlowmo;
	private int basicTutorialNeeded;
	private bool isBasicTutorialOn;
	private int basicTutorialHelpCount;
	void Update()
	{
		// slow-motion management
		if (Time.timeScale == 0)
		{
			return;
		}
		UpdateSlowMotionEffects();
		
		// basic tutorial management
		UpdateBasicTutorial();
		perfectMeter.Update();
		
		if (lastTapTime > 0)
		{
			if (Time.time - lastTapTime > 1.0f)
			{
				lastTapTime = 0;
			}
		}
		
		alreadyCollidedThisFrame = false;
		
		Vector3 last_pos = transform.position;

		switch (Gamelogic.GameMode.state)
		{
		case GameMode.State.Fly:
		case GameMode.State.Wingsuit:
		{
			Vector3 previous_velocity = velocity;
			if (Gamelogic.GameMode.state == GameMode.State.Wingsuit)
			{
				if (isTapDown)
				{
					if (Vector3.Angle(Vector3.right, velocity) < 50)
					{
						velocity = Quaternion.Euler (0, 0, (Time.deltaTime) * Gamelogic.Me.upgrades [Upgrade.Type.Wingsuit].Value) * velocity;
						
						velocity.x = velocity.x * (1f + Time.deltaTime * (Gamelogic.Me.upgrades [Upgrade.Type.Wingsuit].Value / 3000));
					}
				}
			}
			
			// Air drag
			velocity.x -= Mathf.Sign (velocity.x) * Gamelogic.Me.upgrades[Upgrade.Type.AirDrag].Value * Mathf.Abs(velocity.x) * Time.deltaTime;
			velocity.y -= Mathf.Sign (velocity.y) * Gamelogic.Me.upgrades[Upgrade.Type.AirDrag].Value * Mathf.Abs(velocity.y) * Time.deltaTime;
			
			// jetpack
			if (IsJetpacking())
			{
				SetFlipped(false);
				float nuclearJetpackLevel = Gamelogic.Me.upgrades[Upgrade.Type.JetpackNuclear].Value;
				ChangeVisualAnimation(nuclearJetpackLevel > 0 ? "Ing_superman_2" : "Ing_superman", null);
				EnableJetpackEffects(nuclearJetpackLevel > 0 ? 2 : 1);
				visual_skeletal.transform.rotation = Quaternion.Euler(0, 0, -90);
				if (themeChangeJetpackOn)
				{
					velocity.x = 1500;
					velocity.y = 0;
				}
				else
				{
					if (velocity.x < 1500)
					{
						velocity.x *= 1f + 0.2f * Time.deltaTime;
					}
					velocity.y = 0;
					velocity.x += (nuclearJetpackLevel > 0 ? 750 : 500) * Time.deltaTime;
					jetpackUseTime += Time.deltaTime;
					if (!HasMoreJetpack() && nuclearJetpackLevel > 0 && !nuclearJetpackUsed)
					{
						nuclearJetpackUsed = true;
						SoundManager.Instance.Play(SoundManager.SoundClips.jetblast, 1);
						velocity.x *= 1.15f;
						velocity.y = 500;
						visual_ragdoll.rigidbody.AddExplosionForce(velocity.sqrMagnitude * 15,
						                                           visual_ragdoll.transform.position + new Vector3(-5, 5, 0), 100, 2);
					}
				}
			}
			else
			{
				DestroyJetpackSound();
				EnableJetpackEffects(0);
				ChangeVisualAnimation(null, null);
				velocity.y += Gamelogic.Gravity * Gamelogic.Me.upgrades [Upgrade.Type.Weight].Value * Time.deltaTime;
			}
			
			// magnet
			if (magnetUseTime >= 0)
			{
				magnetUseTime += Time.deltaTime;
				if (magnetUseTime > (Gamelogic.Me.upgrades [Upgrade.Type.MagnetTime].Value))
				{
					OnMagnetUse(false);
				}
			}
			
			starVelocity *= (1 - Time.deltaTime * 0.5f);
			
			if (velocity.x > 5000f)
			{
				velocity.x = 5000f;
			}
			if (velocity.y > 1300f)
			{
				velocity.y = 1300f;
			}
			
			// MOVE
			controller.Move((velocity + starVelocity) * Time.deltaTime);
			if (transform.position.x > 200000f)
			{
				transform.position = new Vector3(10000, transform.position.y, transform.position.z);
			}
			if (transform.position.y < -300)
			{
				transform.position = new Vector3(transform.position.x, -200f, transform.position.z);
				velocity.y = Mathf.Abs(velocity.y);
			}

			if (Time.timeScale != 0)
			{
				HandleBounce();	
			}
			// adjust theme (main bg texture and water texture) based on velocity
			theme.UpdateTheme(transform.position, transform.position - last_pos);
						
			// turn by angle
			float change_angle = SignedAngle(previous_velocity, velocity);
			float velocity_angle = SignedAngle(velocity, Vector3.right);
			transform.rotation = Quaternion.Euler(0, 0, (velocity_angle + change_angle) * Mathf.Rad2Deg);
			
			airTime += Time.deltaTime;
		
			break;
		}
		case GameMode.State.Surf:
		{
			visual_skeletal.transform.rotation = Quaternion.Euler(0, 0, 0);
			
			float gravity = surfFirstWaterTouched ? 1.5f : 1;
			
			velocity.y += (Gamelogic.Gravity * gravity) * Gamelogic.Me.upgrades [Upgrade.Type.Weight].Value * Time.deltaTime;
			velocity.x = Mathf.Clamp(velocity.x + Time.deltaTime * 150f, 1500, 6000);
			
			// y gravity turnoff
			if ((transform.position.y + velocity.y * Time.deltaTime) < Gamelogic.GameMode.GetCurrentTheme().DynamicWaterLayerOffset.y + speed * 0.5f - 4)
			{
				velocity.y = 0;
				isSurfJumped = false;
				if (!surfFirstWaterTouched)
				{
					Gamelogic.GameMode.surfSound = SoundManager.Instance.Play(SoundManager.SoundClips.surf_loop, 0);
					surfFirstWaterTouched = true;
					velocity.x = 1500;
				}
			}
			
			controller.Move(velocity * Time.deltaTime);
			if (transform.position.y < -180)
			{
				transform.position = new Vector3(transform.position.x, -180, transform.position.z);
			}
			
			if (Random.value < 0.2f)
			{
				theme.DynamicWater.Splash(transform.position.x - Camera.main.transform.position.x - 30, -Mathf.Min (velocity.x, 1500) * Random.Range(0.001f, 0.002f));
			}
									
			// adjust theme (main bg texture and water texture) based on velocity
			theme.UpdateTheme(transform.position, transform.position - last_pos);
			
			surfTime += Time.deltaTime;
			
			// Handle theme change, stop surf, collision will handle giving it back afterwards
			if (distance % GameMode.CHANGE_THEME_DISTANCE > (GameMode.CHANGE_THEME_DISTANCE - 30))
			{
				giveBackSurfAfterThemeChange = true;
				EndSurf();
			}
			
			break;
		}
		case GameMode.State.Sink:
		{
			trailEffect.gameObject.SetActive(false);
			OnMagnetUse(false);
			
			if (last_pos.y > sink_y)
			{
				visual_skeletal.transform.rotation = Quaternion.Euler(0, 0, 180);
				velocity.x = 0;
				velocity.y = -50;
			}
			else
			{
				visual_skeletal.transform.rotation = Quaternion.Euler(0, 0, 90);
				velocity.y = 0;
				velocity.x = -50;
			}

			controller.Move (velocity * Time.deltaTime);
			break;
		}
		}
		
		
		// update data
		float distChange = Mathf.Max (transform.position.x - last_pos.x, 0) / 100;
		distance += distChange;
		if (Time.deltaTime != 0)
		{
			speed = distChange / Time.deltaTime;
			if (speed > max_speed)
			{
				max_speed = speed;
				if ((max_speed > 50) && (!isSpeedAchievementReported))
				{
					isSpeedAchievementReported = true;
#if !(UNITY_ANDROID || UNITY_BB || UNITY_BLACKBERRY)
					HeyzapLib.unlockAchievement("hYr");
#endif
				}
			}
		}

		height = Mathf.Max((transform.position.y + 100) / 100, 0);
		if (height > max_height)
		{
			max_height = height;
		}
		UpdateTrail();
	}

	void LateUpdate()
	{
		Vector3 pos = transform.position;
		if (pos.z != -310)
		{
			transform.position = new Vector3(pos.x, pos.y, -310);
		}
		position = transform.position;
	}
	
	private void UpdateSlowMotionEffects()
	{
		if (slowMoTime == 0)
		{
			if (bestDistance > 50 && distance > (bestDistance - 2f) && distance < (bestDistance - 1f) && speed > 3)
			{
				Time.timeScale = 0.15f;
				slowMoTime = Time.realtimeSinceStartup + 1f;
				
				SoundManager.Instance.Play(SoundManager.SoundClips.Slowmotion, 1);
				isMutedBeforeSlowmo = GameObject.Find("BGMusic").audio.mute;
				if (!isMutedBeforeSlowmo)
				{
					GameObject.Find("BGMusic").audio.mute = true;
				}
			}
			for (int i = 1; i < 10; i++)
			{
				if (distance > (GameMode.CHANGE_THEME_DISTANCE * i + 28) && distance < (GameMode.CHANGE_THEME_DISTANCE * i + 30))
				{
					Time.timeScale = 0.15f;
					slowMoTime = Time.realtimeSinceStartup + 0.5f;
					
					isMutedBeforeSlowmo = GameObject.Find("BGMusic").audio.mute;
					if (!isMutedBeforeSlowmo)
					{
						GameObject.Find("BGMusic").audio.mute = true;
					}
					break;
				}
			}
			
			if (isBasicTutorialOn)
			{
				if (basicTutorialHelpCount == 0)
				{
					if (transform.position.y < -120 && Time.time - lastSlowmoTimeReset > 1f)
					{
						Time.timeScale = 0;
						slowMoTime = Time.realtimeSinceStartup + 30f;
						
						Gamelogic.GameMode.hud.SetHandVisible(true);
					}
				}
				if (basicTutorialHelpCount == 1)
				{
					if (transform.position.y < 0 && Time.time - lastSlowmoTimeReset > 1f)
					{
						Time.timeScale = 0.25f;
						slowMoTime = Time.realtimeSinceStartup + 2f;
						
						Gamelogic.GameMode.hud.SetHandVisible(true);
					}
				}
				if (basicTutorialHelpCount == 2)
				{
					if (transform.position.y < 70 && Time.time - lastSlowmoTimeReset > 1f)
					{
						Time.timeScale = 0.5f;
						slowMoTime = Time.realtimeSinceStartup + 1f;
						
						Gamelogic.GameMode.hud.SetHandVisible(true);
					}
				}
				if (basicTutorialHelpCount == 3)
				{
					if (transform.position.y < 150 && Time.time - lastSlowmoTimeReset > 1f)
					{
						Time.timeScale = 0.75f;
						slowMoTime = Time.realtimeSinceStartup + 0.5f;
						
						Gamelogic.GameMode.hud.SetHandVisible(true);
					}
				}
				// Saved only while no slow motion runs: one that started in this call and muted the
				// music has saved it already, so the music is unmuted when it ends.
				if (slowMoTime == 0)
					isMutedBeforeSlowmo = GameObject.Find("BGMusic").audio.mute;
			}
		}
		
		if (slowMoTime > 0)
		{
			if (Time.realtimeSinceStartup > slowMoTime)
			{
				Time.timeScale = 1;
				if (!isMutedBeforeSlowmo)
				{
					GameObject.Find("BGMusic").audio.mute = false;
				}
				slowMoTime = 0;
				lastSlowmoTimeReset = Time.time;
				
				Gamelogic.GameMode.hud.SetHandVisible(false);
			}
		}
	}
	
	private void UpdateBasicTutorial()
	{
		if (jumpAttempts > 10)
			return;
		
		if (basicTutorialNeeded >= 100 && velocity.sqrMagnitude > 500000)
		{
			basicTutorialNeeded = 0;
			isBasicTutorialOn = true;
			basicTutorialHelpCount = 0;
		}
		
		if (isBasicTutorialOn)
		{
			if (basicTutorialHelpCount >= 4)
			{
				basicTutorialHelpCount = 0;
				isBasicTutorialOn = false;
			}
		}
	}
	
	private bool lastTrailEnabled;
	private void UpdateTrail()
	{
		bool trailEnabled = Gamelogic.GameMode.state == GameMode.State.Fly && (starVelocity.magnitude > 100 || Time.time - lastBigForceTime < lastBigForceDuration);
		if (trailEnabled)
		{
			lastTrailEnabled = trailEnabled;
			trailEffect.gameObject.SetActive(trailEnabled);
			Quaternion q = Quaternion.Euler(0, 0, SignedAngle(Vector3.right, velocity) * Mathf.Rad2Deg);
			trailEffect.transform.rotation = q;
			trailEffect.transform.localPosition = q * Vector3.left * 200;
		}
		else if (lastTrailEnabled)
		{
			lastTrailEnabled = trailEnabled;
			trailEffect.gameObject.SetActive(trailEnabled);
		}
	}
	
	public void EnableJetpackEffects(int n)
	{
		if (jetpackEffectState == n)
		{
			return;
		}
		
		jetpackEffectState = n;
		fx_jetpack.gameObject.SetActive(n == 1);
		fx_jetpack_nuclear.gameObject.SetActive(n == 2);
	}
	
	private void HandleBounce()
	{
		if (lastBounceTime > 0)
		{
			if (lastTapTime > 0 || (lastTapTime == 0 && Time.time - lastBounceTime >= 0.15f))
			{
				if (velocity.sqrMagnitude > 200000)
				{
					if (velocity.x < 500 && velocity.y > velocity.x)
					{
						velocity.y *= 0.9f;
					}
					if (Mathf.Abs(lastTapTime - lastBounceTime) < Time.deltaTime * 0.5f)
					{
						velocity.x *= 1 + Mathf.Clamp(1000 / Mathf.Abs(velocity.x), 0, 0.1f);
						velocity.y *= 1 + Mathf.Clamp(800 / Mathf.Abs(velocity.y), 0, 0.05f);
						
						perfectMeter.Add(25 * Gamelogic.Me.upgrades[Upgrade.Type.SlamMeter].Value);
						SoundManager.Instance.Play(SoundManager.SoundClips.splash_big, 1);
						if (!PlaySound(eFrogSoundType.splash))
						{
							TimerManager.Instance.AddTimer(new Timer(0.15f, true, 1, delegate{ PlaySound(eFrogSoundType.perfect_jump); }));
						}
						theme.CreateWaterSplash(eTapType.ACE);
						visual_ragdoll.RandomFace(true);
						basicTutorialNeeded = 0;
					}
					else if (Mathf.Abs(lastTapTime - lastBounceTime) < 0.06f + Time.deltaTime || (Time.time - lastSlowmoTimeReset < 1f))
					{
						if (Random.value < Gamelogic.Me.upgrades [Upgrade.Type.EnergyGainChanceAtBounce].Value)
						{
							velocity.x *= 1.1f;
							velocity.y *= 1.1f;
						}
						
						perfectMeter.Add(15 * Gamelogic.Me.upgrades[Upgrade.Type.SlamMeter].Value);
						SoundManager.Instance.Play(SoundManager.SoundClips.splash_big, 1);
						if (!PlaySound(eFrogSoundType.splash))
						{
							TimerManager.Instance.AddTimer(new Timer(0.15f, true, 1, delegate{ PlaySound(eFrogSoundType.perfect_jump); }));
						}
						theme.CreateWaterSplash(eTapType.PERFECT);
						visual_ragdoll.RandomFace(true);
						basicTutorialNeeded = 0;
					}
					else if (Mathf.Abs(lastTapTime - lastBounceTime) < 0.13f + Time.deltaTime)
					{
						velocity.x *= (1f - Gamelogic.Me.upgrades [Upgrade.Type.WaterFriction].Value * 0.2f);
						velocity.y *= (1f - Gamelogic.Me.upgrades [Upgrade.Type.WaterFriction].Value * 0.15f);
						
						perfectMeter.Add(7 * Gamelogic.Me.upgrades[Upgrade.Type.SlamMeter].Value);
						SoundManager.Instance.Play(SoundManager.SoundClips.splash_med, 1);
						PlaySound(eFrogSoundType.splash);
						theme.CreateWaterSplash(eTapType.GOOD);
						visual_ragdoll.RandomFace(true);
						basicTutorialNeeded = 0;
					}
					else
					{
						velocity.x *= (1f - Gamelogic.Me.upgrades [Upgrade.Type.WaterFriction].Value * 0.35f);
						velocity.y *= (1f - Gamelogic.Me.upgrades [Upgrade.Type.WaterFriction].Value * 0.25f);
						
						perfectMeter.Reset();
						SoundManager.Instance.Play(SoundManager.SoundClips.splash_low, 1);
						PlaySound(eFrogSoundType.splash);
						theme.CreateWaterSplash(eTapType.BAD);
						visual_ragdoll.RandomFace(false);
						basicTutorialNeeded += lastTapTime == 0 ? 50 : 10;
					}
					lastTapTime = 0;
					lastBounceTime = 0;
				}
			}
		}
	}

	private void HandleBounceSurf()
	{
		if (isSurfJumped)
			return;
		
		velocity.y = 650;
		controller.Move(Vector3.up * 10);
		visual_ragdoll.RandomFace(false);
		lastBounceTime = 0;
		
		isSurfJumped = true;
	}

	private void EndSurf()
	{
		transform.position += new Vector3(0, 50, 0);
		velocity = new Vector3(1.3f, 0.4f, 0) * velocity.magnitude * 0.5f;
		controller.Move(Vector3.up * 50);
		Gamelogic.GameMode.ChangeState(GameMode.State.Fly);
		
		lastBigForceTime = Time.time;
		lastBigForceDuration = 2;
	}
	
	private void OnTriggerEnter(Collider hit)
	{
		HandleObjectCollide(hit.gameObject);
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		HandleObjectCollide(hit.gameObject);
	}
	
	public void HandleObjectCollide(GameObject obj)
	{
		if (alreadyCollidedThisFrame)
			return;
		
		if (obj.GetComponent<IngameObject>() == null) 
			return;
		
		if (Gamelogic.GameMode.state == GameMode.State.Sink)
			return;
		
		IngameObject.Type objType = obj.GetComponent<IngameObject>().type;
		
		obj.GetComponent<IngameObject>().PlayParticle();

		if (!isMagnetInUse () || objType != IngameObject.Type.star) {
			alreadyCollidedThisFrame = true;
		}

		switch (Gamelogic.GameMode.state)
		{
		case GameMode.State.Fly:
			switch (objType)
			{
			case IngameObject.Type.water:
			case IngameObject.Type.lava:
			case IngameObject.Type.waterlily:
			case IngameObject.Type.faronk:
			case IngameObject.Type.bouy:
			case IngameObject.Type.chicken:
			case IngameObject.Type.yacht:
				if (velocity.magnitude < 100 || velocity.x < 100)
				{
					Gamelogic.GameMode.ChangeState(GameMode.State.Sink);
				}
				break;
			}
			break;
		case GameMode.State.Wingsuit:
			switch (objType)
			{
			case IngameObject.Type.water:
			case IngameObject.Type.lava:
			case IngameObject.Type.waterlily:
			case IngameObject.Type.bird:
			case IngameObject.Type.faronk:
			case IngameObject.Type.barrel:
			case IngameObject.Type.akna:
			case IngameObject.Type.bouy:
			case IngameObject.Type.chicken:
			case IngameObject.Type.yacht:
			case IngameObject.Type.lava_stone:
				Gamelogic.GameMode.ChangeState(GameMode.State.Fly);
				velocity = new Vector3(1, 0.5f, 0) * velocity.magnitude;
				break;
			}
			break;
		case GameMode.State.Surf:
			switch (objType)
			{
			case IngameObject.Type.waterlily:
			case IngameObject.Type.beachball:
			case IngameObject.Type.bird:
			case IngameObject.Type.faronk:
			case IngameObject.Type.barrel:
			case IngameObject.Type.akna:
			case IngameObject.Type.bouy:
			case IngameObject.Type.chicken:
			case IngameObject.Type.yacht:
				
				bool niceBirdBurst = transform.position.y > obj.transform.position.y && Mathf.Abs(transform.position.x - obj.transform.position.x) < 50;
				
				if (objType != IngameObject.Type.bird || !niceBirdBurst)
				{
					EndSurf();
				}
				break;
			}
			break;
		}

		if (Gamelogic.GameMode.state == GameMode.State.Fly)
		{
			switch (objType)
			{
			case IngameObject.Type.water:
			case IngameObject.Type.lava:
			case IngameObject.Type.waterlily:
				visual_ragdoll.AddForce(20000f * speed, visual_ragdoll.transform.position + new Vector3(-10, 5, 0), 1000f, 2f);
				break;
			case IngameObject.Type.bird:
			case IngameObject.Type.faronk:
			case IngameObject.Type.chicken:
			case IngameObject.Type.yacht:
			case IngameObject.Type.lava_stone:
				visual_ragdoll.AddForce(10000f * speed, visual_ragdoll.transform.position + new Vector3(-10, 5, 0), 1000f, 2f);
				break;
			case IngameObject.Type.beachball:
			case IngameObject.Type.barrel:
			case IngameObject.Type.akna:
			case IngameObject.Type.bubble:
				visual_ragdoll.AddForce(20000f * speed, visual_ragdoll.transform.position + new Vector3(-10, 5, 0), 1000f, 2f);
				break;
			}
		}

		switch (objType)
		{
		case IngameObject.Type.water:
			switch (Gamelogic.GameMode.state)
			{
			case GameMode.State.Wingsuit:
				velocity.y = Mathf.Abs(velocity.y);
				break;
			case GameMode.State.Fly:
				if (velocity.x > 300 && Mathf.Abs(velocity.y) > 200)
				{
					velocity.y = Mathf.Abs(velocity.y);
					theme.DynamicWater.Splash(transform.position.x - Camera.main.transform.position.x + speed, velocity.y * 0.025f + velocity.x * 0.0025f);
					
					lastBounceTime = Time.time;
					HandleBounce();
				}
				else
				{
					Gamelogic.GameMode.ChangeState(GameMode.State.Sink);
					velocity = Vector3.zero;
				}
				break;
			case GameMode.State.Surf:
				velocity.y = 0;
				isSurfJumped = false;
				if (!surfFirstWaterTouched)
				{
					surfFirstWaterTouched = true;
					velocity.x = 1500;
				}
				break;
			case GameMode.State.Sink:
				break;
			}
			break;
		case IngameObject.Type.lava:
			switch (Gamelogic.GameMode.state)
			{
			case GameMode.State.Fly:
			case GameMode.State.Wingsuit:
				if (Gamelogic.Me.upgrades[Upgrade.Type.LavaResist].Value == 0)
				{
					Gamelogic.GameMode.ChangeState(GameMode.State.Sink);
					velocity = Vector3.zero;
				}
				else
				if (velocity.magnitude > 350 && velocity.x > 350)
				{
					lastBounceTime = Time.time;
					velocity.x *= 0.96f;
					velocity.y *= -0.96f;
					theme.DynamicWater.Splash(transform.position.x - Camera.main.transform.position.x + speed, velocity.y * 0.0075f + velocity.x * 0.001f);
					
					lastBounceTime = Time.time;
					HandleBounce();
				}
				else
				{
					Gamelogic.GameMode.ChangeState(GameMode.State.Sink);
					velocity = Vector3.zero;
				}
				break;
			case GameMode.State.Surf:
				velocity.y = 0;
				isSurfJumped = false;
				if (!surfFirstWaterTouched)
				{
					surfFirstWaterTouched = true;
					velocity.x = 1500;
				}
				break;
			case GameMode.State.Sink:
				break;
			}
			break;
		case IngameObject.Type.star:
			if (Time.time - lastStarSoundPlayTime < 0.2f)
			{
				lastStarSoundPlayPitch ++;
			}
			else
			{
				lastStarSoundPlayPitch = 0;
			}
			
			lastStarSoundPlayTime = Time.time;
			SoundManager.Instance.Play(SoundManager.SoundClips.yellow_star, 1, 1 + lastStarSoundPlayPitch * 0.015f);
			
			Gamelogic.GameMode.OnStarCollected();
			obj.GetComponent<IngameMovingObject>().Die();
			break;
		case IngameObject.Type.star_gold:
			SoundManager.Instance.Play(SoundManager.SoundClips.red_star, 1);

			Gamelogic.GameMode.OnStarCollected();
			obj.GetComponent<IngameMovingObject>().Die();
			jetpackUseTime = Mathf.Max(jetpackUseTime - 0.15f, 0); // give back 0.15 sec of jetpack time
			
			if (Gamelogic.GameMode.state == GameMode.State.Fly)
			{
				starVelocity = Vector3.right * 500;
			}
			break;
		case IngameObject.Type.bubble:
			lastBigForceTime = Time.time;
			lastBigForceDuration = 1;
			SoundManager.Instance.Play(SoundManager.SoundClips.bubbles, 1);
			if (!IsJetpacking())
			{
				velocity.x = Mathf.Max(Mathf.Abs(velocity.x) * 1.2f, 800);
				velocity.y = Mathf.Max(Mathf.Abs(velocity.y) * 1.25f, 600);
			}
			visual_ragdoll.RandomFace(true);
			obj.GetComponent<PackedSprite>().SetState(1);
			obj.GetComponent<IngameMovingObject>().Inactivate();
			TimerManager.Instance.AddTimer(new Timer(0.25f, true, 1, delegate{
				obj.GetComponent<IngameMovingObject>().Die();
			}));
			break;
		case IngameObject.Type.beachball:
			lastBigForceTime = Time.time;
			lastBigForceDuration = 0.5f;
			SoundManager.Instance.Play(SoundManager.SoundClips.balljump, 1);
			theme.DynamicWater.Splash(transform.position.x - Camera.main.transform.position.x + speed, velocity.y * 0.025f + velocity.x * 0.0025f);
			velocity.x = Mathf.Max(Mathf.Abs(velocity.x) * 1.16f, 1000);
			velocity.y = Mathf.Max(Mathf.Abs(velocity.y) * 1.2f, 800);
			visual_ragdoll.RandomFace(true);
			obj.GetComponent<IngameMovingObject>().Inactivate();
			int ballJumps = 50;
			if (PlayerPrefs.GetInt("50beach", 0) == 0)
			{
				Gamelogic.Me.saveData.GameCenter_JumpOnBall++;
				if (Gamelogic.Me.saveData.GameCenter_JumpOnBall >= ballJumps)
				{
#if !(UNITY_ANDROID || UNITY_BB || UNITY_BLACKBERRY)
					HeyzapLib.unlockAchievement("hYQ");
#endif
					PlayerPrefs.SetInt("50beach", 1);
				}
			}
			break;
		case IngameObject.Type.barrel:
		case IngameObject.Type.akna:
			if (objType == IngameObject.Type.barrel)
			{
				jetpackUseTime = Mathf.Max(jetpackUseTime - 0.2f, 0);
			}
			lastBigForceTime = Time.time;
			lastBigForceDuration = 2;
			SoundManager.Instance.Play(SoundManager.SoundClips.Bomb, 1);
			TimerManager.Instance.AddTimer(new Timer(0.15f, true, 1, delegate{
				SoundManager.Instance.Play(SoundManager.SoundClips.jump_whoosh, 1);
			}));
			TimerManager.Instance.AddTimer(new Timer(0.45f, true, 1, delegate{
				PlaySound(eFrogSoundType.big_fly);
			}));
			theme.DynamicWater.Splash(transform.position.x - Camera.main.transform.position.x + speed, velocity.y * 0.035f + velocity.x * 0.0035f);
			velocity.x = Mathf.Max(Mathf.Abs(velocity.x) * 1.2f, 1500);
			velocity.y = Mathf.Max(Mathf.Abs(velocity.y) * 1.1f, 800);
			visual_ragdoll.RandomFace(true);
			obj.GetComponent<IngameMovingObject>().Die();
			break;
		case IngameObject.Type.waterlily:
			if (velocity.y < 0)
			{
				velocity.y = Mathf.Abs(velocity.y);
				lastBounceTime = Time.time;
				HandleBounce();
				visual_ragdoll.RandomFace(true);
			}
			break;
		case IngameObject.Type.faronk:
		case IngameObject.Type.bouy:
		case IngameObject.Type.chicken:
		case IngameObject.Type.yacht:
			if (Gamelogic.GameMode.state == GameMode.State.Fly)
			{
				lastBounceTime = Time.time;
				theme.DynamicWater.Splash(transform.position.x - Camera.main.transform.position.x + speed, velocity.y * 0.015f + velocity.x * 0.0015f);
				velocity.x *= 0.8f;
				velocity.y = Mathf.Abs(velocity.y) * 0.95f;
				visual_ragdoll.RandomFace(false);
			}
			break;
		case IngameObject.Type.bird:
			SoundManager.Instance.Play(SoundManager.SoundClips.duck_impact, 1);
			
			Transform birdVisual = obj.transform.FindChild("visual");
			if (birdVisual != null)
			{
				birdVisual.GetComponent<Animation>().Play();
				birdVisual.GetComponent<PackedSprite>().SetState(1);
				obj.GetComponent<IngameMovingObject>().SetStaticSpeed(-200);
				obj.GetComponent<IngameMovingObject>().Inactivate();
				TimerManager.Instance.AddTimer(new Timer(0.7f, true, 1, delegate{
					if (birdVisual != null)
					{
						birdVisual.GetComponent<Animation>().Stop();
						birdVisual.localPosition = Vector3.zero;
						birdVisual.localRotation = Quaternion.Euler (0, 0, 0);
					}
					if (obj != null)
						obj.GetComponent<IngameMovingObject>().Die();
				}));
			}
			else
			{
				obj.GetComponent<IngameMovingObject>().Die();
			}
			
			if (!IsJetpacking())
			{
				bool niceBirdBurst = transform.position.y > obj.transform.position.y && Mathf.Abs(transform.position.x - obj.transform.position.x) < 50;
				if (niceBirdBurst)
				{
					lastBounceTime = Time.time;
					velocity.x *= 1.1f;
					velocity.y = Mathf.Abs(velocity.y);
					HandleBounce();
					visual_ragdoll.RandomFace(false);
				}
				else
				{
					velocity.x *= (1f - Gamelogic.Me.upgrades [Upgrade.Type.WaterFriction].Value * 0.25f);
					velocity.y *= (1f - Gamelogic.Me.upgrades [Upgrade.Type.WaterFriction].Value * 0.5f);
				}
			}
			
			int birdKills = 100;
			if (PlayerPrefs.GetInt("100birds", 0) == 0)
			{
				Gamelogic.Me.saveData.GameCenter_KillBirds++;
				if (Gamelogic.Me.saveData.GameCenter_KillBirds >= birdKills)
				{
#if !(UNITY_ANDROID || UNITY_BB || UNITY_BLACKBERRY)
					HeyzapLib.unlockAchievement("hY9");
#endif
					PlayerPrefs.SetInt("100birds", 1);
				}
			}
			break;
		case IngameObject.Type.lava_stone:
			obj.GetComponent<PackedSprite>().SetState(1);
			obj.GetComponent<IngameMovingObject>().Inactivate();
			SoundManager.Instance.Play(SoundManager.SoundClips.meteorhit, 1);
			TimerManager.Instance.AddTimer(new Timer(0.1f, true, 1, delegate{
				PlaySound(eFrogSoundType.splash);
			}));
			TimerManager.Instance.AddTimer(new Timer(0.5f, true, 1, delegate{
				obj.GetComponent<IngameMovingObject>().Die();
			}));
			if (!IsJetpacking())
			{
				velocity.x *= 0.9f;
				velocity.y *= 0.8f;
			}
			break;
		case IngameObject.Type.mystery_box:
			SoundManager.Instance.Play(SoundManager.SoundClips.mystery_box, 1);
			Gamelogic.GameMode.OnMysteryBoxCollected();
			obj.GetComponent<IngameMovingObject>().Die();
			visual_ragdoll.RandomFace(true);
			break;
		case IngameObject.Type.mysterx_box_blue:
			SoundManager.Instance.Play(SoundManager.SoundClips.mystery_box, 1);
			Gamelogic.GameMode.OnMysteryBoxCollected();
			obj.GetComponent<IngameMovingObject>().Die();
			visual_ragdoll.RandomFace(true);
			break;
		case IngameObject.Type.wingsuit:
			SoundManager.Instance.Play(SoundManager.SoundClips.picks, 1);
			Gamelogic.GameMode.OnWingsuitCollected();
			obj.GetComponent<IngameMovingObject>().Die();
			visual_ragdoll.RandomFace(true);
			break;
		case IngameObject.Type.surf:
			SoundManager.Instance.Play(SoundManager.SoundClips.picks, 1);
			Gamelogic.GameMode.OnSurfCollected();
			obj.GetComponent<IngameMovingObject>().Die();
			visual_ragdoll.RandomFace(true);
			break;
		case IngameObject.Type.magnet:
			OnMagnetUse(true);
			obj.GetComponent<IngameMovingObject>().Die();
			visual_ragdoll.RandomFace(true);
			break;
		}
	}

	private void CreateRagdoll()
	{
		if (visual_ragdoll == null)
		{
			Transform ragdoll = Instantiate(ragdollPrefab) as Transform;
			ragdoll.parent = transform;
			ragdoll.localPosition = Vector3.zero;
			ragdoll.rotation = Quaternion.identity;
			visual_ragdoll = ragdoll.GetComponent<FroggyRagdoll>();
		}
	}
	
	private string lastAnim;
	
	public void ChangeVisualAnimation(string anim, SimulatedAnimation.dOnFinished onFinished)
	{
		ChangeVisualAnimation(anim, onFinished, false);
	}
	public void ChangeVisualAnimation(string anim, SimulatedAnimation.dOnFinished onFinished, bool force)
	{
		if (!force && anim != null && lastAnim == anim)
		{
			return;
		}
		
		lastAnim = anim;
		if (visual_ragdoll == null)
		{
			CreateRagdoll();
		}
		visual_ragdoll.gameObject.SetActive(anim == null);
		visual_skeletal.gameObject.SetActive(anim != null);
		if (anim != null)
		{
			visual_skeletal.ChangeDataState(anim, onFinished);
		}
	}

	public enum eFrogSoundType
	{
		none,
		big_fly,
		before_throw,
		after_throw,
		splash,
		perfect_jump,
		fall_into_water
	}
	
	public enum eTapType
	{
		BAD,
		GOOD,
		PERFECT,
		ACE
	}
		
	private static List<SoundManager.SoundClips> big_fly_sound_clips = new List<SoundManager.SoundClips> () {
		SoundManager.SoundClips.froggy_23,
		SoundManager.SoundClips.froggy_28,
		SoundManager.SoundClips.froggy_30,
		SoundManager.SoundClips.froggy_42
	};

	private static List<SoundManager.SoundClips> before_throw_sound_clips = new List<SoundManager.SoundClips> () {
		SoundManager.SoundClips.froggy_43,
		SoundManager.SoundClips.froggy_44,
		SoundManager.SoundClips.froggy_45
	};
	
	private static List<SoundManager.SoundClips> after_throw_sound_clips = new List<SoundManager.SoundClips> () {
		SoundManager.SoundClips.froggy_26,
		SoundManager.SoundClips.froggy_29,
		SoundManager.SoundClips.froggy_31,
		SoundManager.SoundClips.froggy_33,
		SoundManager.SoundClips.froggy_40,
		SoundManager.SoundClips.froggy_41,
		SoundManager.SoundClips.froggy_02
	};
	
	private static List<SoundManager.SoundClips> splash_sound_clips = new List<SoundManager.SoundClips> () {
		SoundManager.SoundClips.froggy_08,
		SoundManager.SoundClips.froggy_09,
		SoundManager.SoundClips.froggy_10,
		SoundManager.SoundClips.froggy_12,
		SoundManager.SoundClips.froggy_14
	};
	
	private static List<SoundManager.SoundClips> perfect_jump_sound_clips = new List<SoundManager.SoundClips> () {
		SoundManager.SoundClips.froggy_35,
		SoundManager.SoundClips.froggy_36,
		SoundManager.SoundClips.froggy_37
	};
	
	private static List<SoundManager.SoundClips> fall_into_water_sound_clips = new List<SoundManager.SoundClips> () {
		SoundManager.SoundClips.froggy_39
	};
	
	private AudioSource actualFrogSound;
	
	public bool PlaySound(eFrogSoundType type)
	{
		bool played = false;
		if (actualFrogSound != null)
		{
			actualFrogSound.Stop();
			actualFrogSound = null;
		}
		bool chance = Random.Range(0f, 1f) < Config.vFrogSoundPercent;
		switch (type)
		{
		case eFrogSoundType.big_fly:
			if (chance)
			{
				actualFrogSound = SoundManager.Instance.Play(big_fly_sound_clips[Random.Range(0, big_fly_sound_clips.Count)], 1);
				played = true;
			}
			break;
		case eFrogSoundType.before_throw:
			actualFrogSound = SoundManager.Instance.Play(before_throw_sound_clips[Random.Range(0, before_throw_sound_clips.Count)], 1);
			played = true;
			break;
		case eFrogSoundType.after_throw:
			actualFrogSound = SoundManager.Instance.Play(after_throw_sound_clips[Random.Range(0, after_throw_sound_clips.Count)], 1);
			played = true;
			break;
		case eFrogSoundType.splash:
			if (chance)
			{
				actualFrogSound = SoundManager.Instance.Play(splash_sound_clips[Random.Range(0, splash_sound_clips.Count)], 1);
				played = true;
			}
			break;
		case eFrogSoundType.perfect_jump:
			if (chance)
			{
				actualFrogSound = SoundManager.Instance.Play(perfect_jump_sound_clips[Random.Range(0, perfect_jump_sound_clips.Count)], 1);
				played = true;
			}
			break;
		case eFrogSoundType.fall_into_water:
			actualFrogSound = SoundManager.Instance.Play(fall_into_water_sound_clips[Random.Range(0, fall_into_water_sound_clips.Count)], 1);
			played = true;
			break;
		}
		return played;
	}

	private PerfectMeter perfectMeter = new PerfectMeter();

	private class PerfectMeter
	{
		private float fill;
		private int count;

		public PerfectMeter ()
		{
		}

		public void Update()
		{
			float v = Gamelogic.Me.upgrades [Upgrade.Type.SlamMeter].Value;
			if (v != 0)
			{
				fill = Mathf.Max (fill - Time.deltaTime * 3f * (1f / v), 0f);
			}
			else
			{
				fill = Mathf.Max (fill - Time.deltaTime * 3f, 0f);
			}
			if (Gamelogic.GameMode != null && Gamelogic.GameMode.hud != null)
				Gamelogic.GameMode.hud.UpdatePerfectMeter (fill / 100f, count);
		}

		public void Add(float v)
		{
			fill += v;
			if (fill >= 100)
			{
				fill = 0;
				count ++;
			}
			if (fill < 0)
			{
				fill = 0;
			}
		}

		public void Reset()
		{
			fill = 0;
		}

		public int Count()
		{
			return count;
		}

		public void Use()
		{
			count = Mathf.Max (count - 1, 0);
		}
	}
	
	public void Mute(bool b)
	{
		if (magnetSound != null)
		{
			magnetSound.mute = b;
		}
		if (jetpackSoundLoop != null) 
		{
			jetpackSoundLoop.mute = b;
		}
	}

	public void SetJetPackSound(bool enabled)
	{
		bool hasNuclear = Gamelogic.Me.upgrades[Upgrade.Type.JetpackNuclear].Value > 0;
		DestroyJetpackSound();
		if (enabled)
		{
			jetpackSoundStart = SoundManager.Instance.Play(hasNuclear ? SoundManager.SoundClips.Jetpack_02_start : SoundManager.SoundClips.Jetpack_01_start, 1);
			TimerManager.Instance.AddTimer(new Timer(hasNuclear ? 1.566f : 1.301f, true, 1, delegate{
				if (IsJetpacking() && Gamelogic.GameMode.state != GameMode.State.Sink)
				{
					if (jetpackSoundLoop != null)
					{
						jetpackSoundLoop.Stop();
						Destroy (jetpackSoundLoop.gameObject);
					}
					jetpackSoundLoop = SoundManager.Instance.Play(hasNuclear ? SoundManager.SoundClips.Jetpack_02_loop : SoundManager.SoundClips.Jetpack_01_loop, 0);
				}
			}));
		}
	}

	private void DestroyJetpackSound()
	{
		if (jetpackSoundStart != null)
		{
			bool hasNuclear = Gamelogic.Me.upgrades[Upgrade.Type.JetpackNuclear].Value > 0;
			jetpackSoundStart.Stop();
			Destroy(jetpackSoundStart.gameObject);
			jetpackSoundStart = null;
			SoundManager.Instance.Play(hasNuclear ? SoundManager.SoundClips.Jetpack_02_end : SoundManager.SoundClips.Jetpack_01_end, 1);
		}
		if (jetpackSoundLoop != null)
		{
			bool hasNuclear = Gamelogic.Me.upgrades[Upgrade.Type.JetpackNuclear].Value > 0;
			jetpackSoundLoop.Stop();
			Destroy(jetpackSoundLoop.gameObject);
			jetpackSoundLoop = null;
			SoundManager.Instance.Play(hasNuclear ? SoundManager.SoundClips.Jetpack_02_end : SoundManager.SoundClips.Jetpack_01_end, 1);
		}
	}
}
