/*
 * Runs a single throw from launch to splash-down. Init places the camera and frog, readies two
 * theme instances, builds the HUD and moves to Throw. ChangeState then drives the frog's
 * animations and sounds through Fly, Wingsuit, Surf and Sink. LateUpdate watches the frog's
 * distance and slides the other theme in each time another CHANGE_THEME_DISTANCE is passed. The
 * collect and use methods keep run counters, and ShowResultScreen, started on entering Sink, turns
 * them into cash, saved records and the end-game popup. Shared state lives on Gamelogic.Instance
 * (frog, themes) and Gamelogic.Me (save data, upgrades).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMode : MonoBehaviour
{
	/// <summary>
	/// Phases of a run; ChangeState reacts only when the phase actually changes.
	/// </summary>
	public enum State
	{
		WaitToStart,
		Throw,
		Fly,
		Surf,
		Wingsuit,
		Sink,
	}

	public State state;
	public HUD hudPrefab;
	/// <summary>
	/// Distance per theme switch. LateUpdate, CalculateCash and ShowResultScreen all compare or
	/// divide the frog's distance by it, so changing it shifts all three together.
	/// </summary>
	public static int CHANGE_THEME_DISTANCE = 2000;

	/// <summary>
	/// Index into Gamelogic.Instance.themes of the theme on screen; only 0 and 1 are used.
	/// </summary>
	int currentTheme;
	/// <summary>
	/// Index of the theme sliding in, or -1 when no switch is in progress; LateUpdate starts a
	/// switch only while this is -1.
	/// </summary>
	int nextTheme;
	/// <summary>
	/// Number of switches started this run. The next one starts past (themeChange + 1) *
	/// CHANGE_THEME_DISTANCE, e.g. 2000 and then 4000.
	/// </summary>
	int themeChange;

	[NonSerialized]
	public HUD hud;
	[NonSerialized]
	public int starsCollected;
	[NonSerialized]
	public int mysteryBoxCollected;
	[NonSerialized]
	public int wingsuitCollected;
	[NonSerialized]
	public int surfCollected;

	/// <summary>
	/// Idle clips the frog cycles through at random while waiting on the pier.
	/// </summary>
	List<string> pierAnims = new List<string>() { "idle_alap", "idle1", "idle2", "idle_3_integetes", "Ing_integetes", "idle4", "torna2", "torna3" };

	/// <summary>
	/// Distance both themes scroll left in the current frame of a switch, derived from the frog's
	/// speed.
	/// </summary>
	float themeOffset;

	AudioSource laucherBeepSound;
	public AudioSource surfSound;
	/// <summary>
	/// Id of the repeating pre-throw sound timer, kept so OnDestroy can remove it.
	/// </summary>
	int frogg_before_throw_timer;

	public IngameTheme GetCurrentTheme() {
		return Gamelogic.Instance.themes[currentTheme];
	}

	/// <summary>
	/// Must run once after instantiation. Themes and frog are set up before the HUD and before the
	/// first state change, because ChangeState drives the frog prepared here.
	/// </summary>
	public void Init()
	{
		// !!HACK!!
		Camera.main.transform.position = new Vector3(50f, 138f, Camera.main.transform.position.z);
		GameObject.Find("IngameCameraNoZoom").transform.position = new Vector3(0f, 0f, Camera.main.transform.position.z);

		InitThemes();
		InitFrog();
		InitHUD();
		// If state already holds WaitToStart, the enum's first value, the equality check in
		// ChangeState makes this call do nothing.
		ChangeState(State.WaitToStart);
		// Sets timeScale back to 1 and unmutes, so a run always starts unpaused.
		PauseGameMode(false); // HAAACK
		GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.ingame);

		// Entering Throw starts the chain of random pier idle animations.
		ChangeState(State.Throw);
	}

	/// <summary>
	/// Starts the pier sound loop and the launcher beep. Any beep left from an earlier call is
	/// destroyed first, so only one plays at a time.
	/// </summary>
	public void OnGameModeShow() {
		ChangePierFrogSound();

		if (laucherBeepSound != null) {
			laucherBeepSound.Stop();
			Destroy(laucherBeepSound.gameObject);
			laucherBeepSound = null;
		}

		laucherBeepSound = SoundManager.Instance.Play(SoundManager.SoundClips.launcher_beeps, 0);

		// Start tutorial popups here...
		Gamelogic.Instance.StartCoroutine(TutorialSystem.Instance.ShowTutorial(TutorialSystem.eType.basic));
	}

	/// <summary>
	/// Shows the day counter for the next attempt number and then the basic tutorial, waiting for
	/// each popup to finish before the next.
	/// </summary>
	IEnumerator ShowStartupPopups() {
		yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowDayCounterPopup(Gamelogic.Me.saveData.JumpAttempts + 1));
		yield return Gamelogic.Instance.StartCoroutine(TutorialSystem.Instance.ShowTutorial(TutorialSystem.eType.basic));
	}

	/// <summary>
	/// Theme 0 starts at x = 0 and active, while theme 1 is parked far off screen until LateUpdate
	/// brings it in, so the themes list needs at least two entries.
	/// </summary>
	void InitThemes()
	{
		currentTheme = 0;
		nextTheme = -1;

		Vector3 themePos = Gamelogic.Instance.themes[currentTheme].transform.position;
		Gamelogic.Instance.themes[currentTheme].transform.position = new Vector3(0f, themePos.y, themePos.z);
		Gamelogic.Instance.themes[currentTheme].GetComponent<IngameTheme>().enabled = true;
		Gamelogic.Instance.themes[currentTheme].transform.FindChild("Foreground").FindChild("dynamic_water").GetComponent<Water>().enabled = true;

		themePos = Gamelogic.Instance.themes[1].transform.position;
		Gamelogic.Instance.themes[1].transform.position = new Vector3(-100000f, themePos.y, themePos.z);

		StartCoroutine(Gamelogic.Instance.themes[0].RestartDelayed(true));
		StartCoroutine(Gamelogic.Instance.themes[1].RestartDelayed(false));
	}

	/// <summary>
	/// Turns off every theme, broadcasts Die to its children and hides the launcher's start button;
	/// entries already destroyed are skipped.
	/// </summary>
	void DeInitThemes() {
		foreach (var theme in Gamelogic.Instance.themes) {
			if (theme != null && theme.gameObject != null) {
				theme.GetComponent<IngameTheme>().enabled = false;
				theme.gameObject.BroadcastMessage("Die", SendMessageOptions.DontRequireReceiver);
				if (theme.lauchMachine != null) {
					theme.lauchMachine.HideStartButton();
				}
			}
		}
	}

	void InitHUD()
	{
		hud = GameObject.Instantiate(hudPrefab) as HUD;
		hud.transform.parent = transform;
		hud.transform.localPosition = new Vector3(0f, 0f, -20f);

		hud.Init();
	}

	public void RefreshHUD() {
		if (hud != null) {
			hud.Refresh();
		}
	}

	/// <summary>
	/// Positions the frog from the camera position and the screen half-sizes, resets its rotation,
	/// binds it to the current theme and enables it.
	/// </summary>
	void InitFrog()
	{
		Vector3 cameraPos = Camera.main.transform.position;
		float widthHalf = GfxSettings.Instance().GetScreenWidth() / 2f;
		float heightHalf = GfxSettings.Instance().GetScreenHeight() / 2f;
		Gamelogic.Instance.Froggy.transform.localPosition = new Vector3(cameraPos.x - widthHalf + 570f, cameraPos.y - heightHalf + 248f + 50f, Gamelogic.Instance.Froggy.transform.position.z);
		Gamelogic.Instance.Froggy.transform.rotation = Gamelogic.Instance.Froggy.visual_skeletal.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

		Gamelogic.Instance.Froggy.Init(Gamelogic.Instance.themes[currentTheme]);
		Gamelogic.Instance.Froggy.GetComponent<Frog>().enabled = true;

		// Surf charges for the run start at the Surf upgrade's value, truncated to int.
		surfCollected = (int)Gamelogic.Me.upgrades[Upgrade.Type.Surf].Value;
	}

	void ChangePierAnim() {
		// Range(int, int) excludes the upper bound, so Count lets every entry be picked. The
		// callback chains another random idle when each one ends.
		Gamelogic.Instance.Froggy.ChangeVisualAnimation(pierAnims[UnityEngine.Random.Range(0, pierAnims.Count)], delegate() { ChangePierAnim(); }, true);
	}

	/// <summary>
	/// While in Throw, plays the pre-throw sound and schedules itself again five seconds later.
	/// Once state has left Throw, the next call plays nothing and the chain ends.
	/// </summary>
	void ChangePierFrogSound() {
		if (state == State.Throw && Gamelogic.Instance.Froggy != null) {
			Gamelogic.Instance.Froggy.PlaySound(Frog.eFrogSoundType.before_throw);
			frogg_before_throw_timer = TimerManager.Instance.AddTimer(new Timer(5.00f, true, 1, delegate() { ChangePierFrogSound(); }));
		}
	}

	/// <summary>
	/// Calls with the current state return at once, so animations and sounds are not restarted. Any
	/// surf sound is stopped on every real change.
	/// </summary>
	public void ChangeState(State newState)
	{
		if (state == newState)
			return;

		state = newState;

		// Stop surfing sound
		if (surfSound != null) {
			surfSound.Stop();
			Destroy(surfSound.gameObject);
			surfSound = null;
		}

		// The frog is mirrored only while surfing.
		Gamelogic.Instance.Froggy.SetFlipped(state == State.Surf);
		switch (state) {
			case State.WaitToStart: {
				// Do nothing
				break;
			}
			case State.Throw: {
				Gamelogic.Instance.Froggy.EnableJetpackEffects(0);
				ChangePierAnim();
				break;
			}
			case State.Fly: {
				if (laucherBeepSound != null) {
					laucherBeepSound.Stop();
					Destroy(laucherBeepSound.gameObject);
					laucherBeepSound = null;
				}
				// The after-throw sound follows 0.45 s later; the null check covers the frog being
				// gone by then.
				TimerManager.Instance.AddTimer(new Timer(0.45f, true, 1, delegate() {
					if (Gamelogic.Instance.Froggy != null) {
						Gamelogic.Instance.Froggy.PlaySound(Frog.eFrogSoundType.after_throw);
					}
				}));
					
				Gamelogic.Instance.Froggy.EnableJetpackEffects(0);
				Gamelogic.Instance.Froggy.ChangeVisualAnimation(null, null);
				break;
			}
			case State.Wingsuit: {
				Gamelogic.Instance.Froggy.EnableJetpackEffects(0);
				Gamelogic.Instance.Froggy.ChangeVisualAnimation("wingsuit", null);
				break;
			}
			case State.Surf: {
				Gamelogic.Instance.Froggy.OnSurfing();
				Gamelogic.Instance.Froggy.EnableJetpackEffects(0);
				// Plays the surf start clip, then switches to the looping surf clip when it ends.
				Gamelogic.Instance.Froggy.ChangeVisualAnimation("surf kezdes", delegate() {
					Gamelogic.Instance.Froggy.ChangeVisualAnimation("surf", null);
				});

				
				break;
			}
			case State.Sink: {
				Gamelogic.Instance.Froggy.PlaySound(Frog.eFrogSoundType.splash);
				SoundManager.Instance.Play(SoundManager.SoundClips.splash_end, 1);
				TimerManager.Instance.AddTimer(new Timer(0.8f, true, 1, delegate() {
					if (Gamelogic.Instance.Froggy != null) {
						Gamelogic.Instance.Froggy.PlaySound(Frog.eFrogSoundType.fall_into_water);
					}
				}));

				Gamelogic.Instance.Froggy.EnableJetpackEffects(0);
				Gamelogic.Instance.Froggy.ChangeVisualAnimation("Ing_uszas", null);
				Gamelogic.Instance.Froggy.OnMagnetUse(false);
				// Started on Gamelogic so the coroutine is not tied to this object's lifetime.
				Gamelogic.Instance.StartCoroutine(ShowResultScreen());
				break;
			}
		}
	}

	public void OnStarCollected()
	{
		++starsCollected;
	}

	public void OnMysteryBoxCollected()
	{
		++mysteryBoxCollected;
	}

	public void OnWingsuitCollected()
	{
		++wingsuitCollected;
	}

	public void OnSurfCollected()
	{
		++surfCollected;
	}

	/// <summary>
	/// This and OnSurfUse stop at zero, so a use with nothing left changes nothing.
	/// </summary>
	public void OnWingsuitUse() {
		if (wingsuitCollected > 0) {
			--wingsuitCollected;
		}
	}

	public void OnSurfUse() {
		if (surfCollected > 0) {
			--surfCollected;
		}
	}

	/// <summary>
	/// Runs when DestroyGameMode destroys this object: switches off the themes, releases the frog,
	/// cancels the pre-throw timer and destroys both looping sounds.
	/// </summary>
	void OnDestroy()
	{
		DeInitThemes();
		Gamelogic.Instance.Froggy.Deinit();
		TimerManager.Instance.RemTimer(frogg_before_throw_timer);

		if (laucherBeepSound != null) {
			laucherBeepSound.Stop();
			Destroy(laucherBeepSound.gameObject);
			laucherBeepSound = null;
		}

		// Stop surfing sound
		if (surfSound != null) {
			surfSound.Stop();
			Destroy(surfSound.gameObject);
			surfSound = null;
		}
	}

	/// <summary>
	/// Pausing sets timeScale to 0 and mutes the looping sounds and the frog; unpausing restores
	/// both.
	/// </summary>
	public void PauseGameMode(bool pause) {
		Mute(pause);
		Time.timeScale = pause ? 0 : 1;
	}

	public void Mute(bool mute) {
		if (laucherBeepSound != null) {
			laucherBeepSound.mute = mute;
		}

		if (surfSound != null) {
			surfSound.mute = mute;
		}

		Gamelogic.Instance.Froggy.Mute(mute);
	}

	/// <summary>
	/// Adds distance / 5, 2 per star, 500 per full CHANGE_THEME_DISTANCE and the saved mystery-box
	/// coins, then floors the sum. Example: a distance of 4500 and 30 stars with no box coins give
	/// 900 + 60 + 2 * 500 = 1960.
	/// </summary>
	public int CalculateCash()
	{
		float distanceBonus = Gamelogic.Instance.Froggy.GetDistance() / 5f;

		// Every star is worth 2 cash
		float starBonus = starsCollected * 2f;

		// 500 cash for each theme change
		float themeBonus = (int)(Gamelogic.Instance.Froggy.GetDistance() / CHANGE_THEME_DISTANCE) * 500f;

		return (int)Mathf.Floor(distanceBonus + starBonus + themeBonus + Gamelogic.Me.saveData.Mysterybox_ExtraCoin);
	}

	/// <summary>
	/// Random coin reward. A roll below 0.5 gives 50 or 100, a roll below 0.9 gives 200 to 400 in
	/// steps of 50, and anything else gives 400, 500 or 600, since Range excludes its upper bound.
	/// </summary>
	int CalculateMysteryBoxExtraCoin() {
		int coin = 0;
		float rnd = UnityEngine.Random.value;
		if (rnd < 0.5f) {
			coin = 50 + UnityEngine.Random.Range(0, 2) * 50;
		}
		else if (rnd < 0.9f) {
			coin = 200 + UnityEngine.Random.Range(0, 5) * 50;
		}
		else {
			coin = 400 + UnityEngine.Random.Range(0, 3) * 100;
		}
		return coin;
	}

	/// <summary>
	/// Ends the run in order: an optional lava tutorial, the mystery boxes, achievements, records
	/// and cash, and finally the end-game popup.
	/// </summary>
	IEnumerator ShowResultScreen()
	{

		// Shown only for the mountain theme while the lava resist upgrade is still at zero.
		if (Gamelogic.Instance.themes[currentTheme].Type == IngameTheme.eIngameThemeType.mountain && Gamelogic.Me.upgrades[Upgrade.Type.LavaResist].Value == 0) {
			yield return Gamelogic.Instance.StartCoroutine(TutorialSystem.Instance.ShowTutorial(TutorialSystem.eType.lava));
		}

		for (int i = 0 ; i < mysteryBoxCollected; ++i) {
			MysteryBox box = MysteryBox.GetRandomMysteryBox();
			switch (box.Type) {
				case MysteryBox.eType.extra_coin: {
					box.PlusCoin = CalculateMysteryBoxExtraCoin();
					break;
				}
			}

			yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowMysteryBoxGUI(box));
			
			// An accepted second chance restarts the throw and abandons the result screen. The i +
			// 1 boxes already opened are removed and the rest stay for the next ending. Example:
			// with 3 boxes and acceptance at i = 0, 2 remain.
			if (box.Type == MysteryBox.eType.second_chance && box.IsAccepted) {
				mysteryBoxCollected -= (i + 1);
				Gamelogic.Me.saveData.Mysterybox_SecondChance--;
				Gamelogic.Instance.Froggy.SecondChanceThrow();
				yield return true;
				yield break;
			}
		}

		// Stars add up across runs toward 1000 until the PlayerPrefs flag records the achievement
		// as unlocked.
		if (PlayerPrefs.GetInt("1000stars") == 0) {
			Gamelogic.Me.saveData.GameCenter_1000Stars += starsCollected;
			if (Gamelogic.Me.saveData.GameCenter_1000Stars >= 1000) {

				HeyzapLib.unlockAchievement("hYu");
				PlayerPrefs.SetInt("1000stars", 1);
			}
		}

		bool isFirstLavaReached = false;
		// Passing the first switch distance marks the lava theme as reached; firstLavaJumped is
		// set only the first time.
		if (Gamelogic.Instance.Froggy.GetDistance() >= CHANGE_THEME_DISTANCE) {
			if (!Gamelogic.Me.saveData.IsLavaReached) {
				isFirstLavaReached = true;
				Gamelogic.Me.saveData.IsLavaReached = true;
			}
			HeyzapLib.submitScore(Gamelogic.Me.saveData.JumpAttempts.ToString(), Gamelogic.Me.saveData.JumpAttempts.ToString() + " jumps", "ffi");
		}

		GameResult res = new GameResult();
		res.cash = CalculateCash();
		res.frog_distance = Gamelogic.Instance.Froggy.GetDistance();
		res.frog_height = Gamelogic.Instance.Froggy.GetMaxHeight();
		res.frog_speed = Gamelogic.Instance.Froggy.GetMaxSpeed();
		res.stars = starsCollected;
		res.firstLavaJumped = isFirstLavaReached;

		// Cleared after CalculateCash has added it, so box coins pay out once.
		Gamelogic.Me.saveData.Mysterybox_ExtraCoin = 0;

		// Previous bests are copied before the records below are updated, so the end screen can
		// compare old values with new ones.
		res.last_frog_distance = Gamelogic.Me.saveData.BestDistance;
		res.last_frog_height = Gamelogic.Me.saveData.BestHeight;
		res.last_frog_speed = Gamelogic.Me.saveData.BestSpeed;
		res.last_stars = Gamelogic.Me.saveData.MostStars;

		if (Gamelogic.Me.saveData.LongestSurf < Gamelogic.Instance.Froggy.GetSurfTime()) {
			Gamelogic.Me.saveData.LongestSurf = Gamelogic.Instance.Froggy.GetSurfTime();
		}

		if (Gamelogic.Me.saveData.BestDistance < Gamelogic.Instance.Froggy.GetDistance()) {
			Gamelogic.Me.saveData.BestDistance = Gamelogic.Instance.Froggy.GetDistance();
		}

		if (Gamelogic.Me.saveData.BestHeight < Gamelogic.Instance.Froggy.GetMaxHeight()) {
			Gamelogic.Me.saveData.BestHeight = Gamelogic.Instance.Froggy.GetMaxHeight();
		}

		if (Gamelogic.Me.saveData.BestSpeed < Gamelogic.Instance.Froggy.GetMaxSpeed()) {
			Gamelogic.Me.saveData.BestSpeed = Gamelogic.Instance.Froggy.GetMaxSpeed();
		}

		if (Gamelogic.Me.saveData.MostStars < starsCollected) {
			Gamelogic.Me.saveData.MostStars = starsCollected;
		}

		Gamelogic.Me.saveData.Cash += res.cash;
		Gamelogic.Me.saveData.TotalAirTime += Gamelogic.Instance.Froggy.GetAirTime();

		GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_distance, "Frog distance day " + string.Format("{0:0000}", Gamelogic.Me.saveData.JumpAttempts), (int)res.frog_distance);
		GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_distance, "Frog distance", (int)res.frog_distance);
		GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_maxheight, "Frog maximum height", (int)res.frog_height);
		GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_maxspeed, "Frog maximum speed", (int)res.frog_speed);

		GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_coin, "Reward cash", res.cash);

		// Moves the HUD far off screen rather than destroying it, so it does not show behind the
		// popup.
		if (hud != null) {
			hud.transform.localPosition = new Vector3(10000f, 0f, 0f);
		}
		
		yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowEndGame(res));
	}

	/// <summary>
	/// Runs a theme switch over several frames. Once the frog passes the next threshold, the other
	/// theme is enabled and seeded. Each frame after that, both themes scroll left with the frog's
	/// speed, with the next theme held two screen widths to the right of the current one. When the
	/// next theme's x drops below 0, it snaps to 0, the old theme is parked and disabled, and the
	/// indices swap.
	/// </summary>
	void LateUpdate()
	{
		if (nextTheme == -1 && Gamelogic.Instance.Froggy.GetDistance() > (themeChange + 1) * CHANGE_THEME_DISTANCE)
		{
			++themeChange;
			// Alternates between the two themes, e.g. 0 → 1 and 1 → 0.
			nextTheme = (currentTheme + 1) % 2;
			themeOffset = 0f;

			Gamelogic.Instance.themes[nextTheme].GetComponent<IngameTheme>().enabled = true;
			Gamelogic.Instance.themes[nextTheme].transform.FindChild("Foreground").FindChild("dynamic_water").GetComponent<Water>().enabled = true;
			Gamelogic.Instance.themes[nextTheme].GenerateStartObjects();
			Gamelogic.Instance.Froggy.OnThemeChangeStart();
		}

		if (nextTheme != -1)
		{
			themeOffset = Gamelogic.Instance.Froggy.GetSpeed() * Time.deltaTime * 70f;

			Gamelogic.Instance.themes[currentTheme].transform.position = 
				new Vector3(Gamelogic.Instance.themes[currentTheme].transform.position.x - themeOffset,
				Gamelogic.Instance.themes[currentTheme].transform.position.y,
				Gamelogic.Instance.themes[currentTheme].transform.position.z);

			float shakeDelta = (Time.time - Gamelogic.Instance.themes[currentTheme].shakeTime) * 50f;

			Gamelogic.Instance.themes[currentTheme].ThemeChangeMountain.transform.position =
				new Vector3(
					(GfxSettings.Instance().GetScreenWidth() * 1.2f + Gamelogic.Instance.themes[currentTheme].themeOffset) * 1.35f,
					0f, -1f) + new Vector3(0f, Mathf.Sin(shakeDelta) * Gamelogic.Instance.themes[currentTheme].shakeAmount, 0f);

			Gamelogic.Instance.themes[nextTheme].transform.position =
				new Vector3(Gamelogic.Instance.themes[currentTheme].transform.position.x + GfxSettings.Instance().GetScreenWidth() * 2f, Gamelogic.Instance.themes[nextTheme].transform.position.y, Gamelogic.Instance.themes[nextTheme].transform.position.z);

			// The current theme's offset accumulates the scroll, and the next theme's offset stays
			// two screen widths ahead of it.
			Gamelogic.Instance.themes[currentTheme].themeOffset -= themeOffset;
			Gamelogic.Instance.themes[nextTheme].themeOffset = Gamelogic.Instance.themes[currentTheme].themeOffset + GfxSettings.Instance().GetScreenWidth() * 2f;

			// Fires on every frame the offset stays below this value, until the swap ends the
			// switch.
			if (Gamelogic.Instance.themes[currentTheme].themeOffset < -1800f) {
				Gamelogic.Instance.themes[nextTheme].CreateThemeChangeExplosion(Gamelogic.Instance.Froggy.transform.position);
			}

			if (Gamelogic.Instance.themes[nextTheme].transform.position.x < 0f)
			{
				Gamelogic.Instance.themes[currentTheme].transform.position = new Vector3(-100000f, Gamelogic.Instance.themes[currentTheme].transform.position.y, Gamelogic.Instance.themes[currentTheme].transform.position.z);
				Gamelogic.Instance.themes[currentTheme].GetComponent<IngameTheme>().enabled = false;
				Gamelogic.Instance.themes[currentTheme].transform.FindChild("Foreground").FindChild("dynamic_water").GetComponent<Water>().enabled = false;

				Gamelogic.Instance.themes[currentTheme].ThemeChangeMountain.transform.position = new Vector3(-100000f, -100000f, 0f);

				Gamelogic.Instance.themes[nextTheme].transform.position = new Vector3(0f, Gamelogic.Instance.themes[nextTheme].transform.position.y, Gamelogic.Instance.themes[nextTheme].transform.position.z);
				Gamelogic.Instance.themes[nextTheme].themeOffset = 0f;

				currentTheme = nextTheme;
				nextTheme = -1;
				themeOffset = 0f;
				Gamelogic.Instance.Froggy.ChangeTheme(Gamelogic.Instance.themes[currentTheme]);
				Gamelogic.Instance.Froggy.OnThemeChangeEnd();

				HeyzapLib.unlockAchievement("hYz");
				// Landing on index 0 again means at least two switches have completed this run.
				if(currentTheme == 0) {
					HeyzapLib.unlockAchievement("hYK");
				}
			}
		}
	}
}

/// <summary>
/// Snapshot of one run and the previous bests, filled by ShowResultScreen for the end-game popup.
/// </summary>
public class GameResult
{
	public float frog_distance;
	public float frog_height;
	public float frog_speed;
	public int cash;
	public int stars;
	public float last_frog_distance;
	public float last_frog_height;
	public float last_frog_speed;
	public int last_stars;
	public bool firstLavaJumped;
}
