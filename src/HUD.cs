/*
 * Runs the in-game heads-up display: the distance, height and speed labels, the pause, jetpack,
 * wingsuit and surf buttons, the rows of life icons, the slam meter, the mystery-box badges and a
 * pulsing hand hint. Init must run first, because it wires the input delegates, fills the labels,
 * places the widgets from the screen size and hides the flight widgets. After that, Update
 * refreshes the labels, buttons, life rows and hand pulse each frame, and it opens the pause popup
 * when Escape is pressed. The button delegates turn pointer events into calls on Gamelogic's
 * Froggy and GameMode, and IsFlyingComponentsVisible, set by SetComponentsVisible, decides whether
 * the buttons and life rows may show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HUD : MonoBehaviour
{
	// buttons via prefabs
	public UIButton btn_bgr;
	public UIButton btn_pause;
	public UIButton btn_jetpack;
	public UIButton btn_wingsuit;
	public UIButton btn_surf;

	// credits + labels
	public PackedSprite ps_datas;
	public SpriteText  lbl_distance;
	public SpriteText lbl_height;
	public SpriteText lbl_speed;

	// lifes
	public List<UIButton> jetpackLifes;
	public List<UIButton> wingsuitLifes;
	public List<UIButton> surfLifes;

	// slam
	public GameObject go_slam_comp;
	public UIProgressBar pb_slam;
	public List<GameObject> list_slam_counters;

	// mysterybox buttons
	public PackedSprite mysterybox_double_stars;
	public PackedSprite mysterybox_extra_power;

	public UIButton bestDistanceMarker;
	
	public UIButton btn_hand;
	public UIButton btn_handEffect;
	public SpriteText lbl_daycount;

	/// <summary>
	/// Read by SetActivatorButtons and the three life updates: while it is false, those buttons are
	/// kept hidden and the life rows are left untouched.
	/// </summary>
	private bool IsFlyingComponentsVisible = false;
	private bool isHandVisible = false;

	/// <summary>
	/// Last values written to the labels, so SetLabels rebuilds label text only when the displayed
	/// value actually changes.
	/// </summary>
	private int shownDistance = 0;
	private int shownSpeed = 0;
	private float shownHeight = 0;
	
	/// <summary>
	/// handEffectScale climbs from 0 toward 1 and then wraps; lastTime holds the real time of the
	/// previous pulse step.
	/// </summary>
	private float handEffectScale = 0;
	private float lastTime = 0;

	/// <summary>
	/// True from a jetpack press that passed the height and surf check until the next release or
	/// move-off on that button.
	/// </summary>
	[System.NonSerialized]
	public bool
		jetpackOn = false;

	/// <summary>
	/// When false, neither the Escape key nor the pause button opens the pause popup.
	/// </summary>
	[System.NonSerialized]
	public bool
		IsInputEnabled = true;

	// flick
	private Vector3
		flickStartPos = Vector3.zero;

	/// <summary>
	/// Screen position and Time.time where the current drag began; a start position of Vector3.zero
	/// means no drag is being tracked.
	/// </summary>
	private float
		flickStartTime;

	public void Init()
	{
		InitButtons();
		SetLabels();
		positionThis();
		Refresh();

		SetComponentsVisible(false);

		// JumpAttempts counts finished attempts, so a save with 0 attempts shows "Day 1".
		lbl_daycount.Text = "Day " + (Gamelogic.Me.saveData.JumpAttempts + 1);
		// SetComponentsVisible(false) just deactivated this label, so it is switched back on here.
		lbl_daycount.gameObject.SetActive(true);
		
		bestDistanceMarker.gameObject.SetActive(false);
		
		SetHandVisible(false);
	}

	public void Refresh()
	{
		SetActivatorButtons();
	}

	// inits
	// ----------------------------------------------------------------

	private void InitButtons()
	{
		// background button...
		btn_bgr.SetInputDelegate(OnBtn_BtnBgr_Input);
		// Background presses go to the frog without playing the tap sound.
		btn_bgr.NeedTapSound = false;
		btn_pause.SetInputDelegate(OnBtn_Pause_Input);
		btn_jetpack.SetInputDelegate(OnBtn_Jetpack_Input);
		btn_wingsuit.SetInputDelegate(OnBtn_Wingsuit_Input);
		btn_surf.SetInputDelegate(OnBtn_Surf_Input);
	}

	/// <summary>
	/// Positions are local offsets from the screen centre, built from half the screen size; on a
	/// 1024x768 screen, for example, the pause button lands at (-472, 344).
	/// </summary>
	private void positionThis()
	{
		float halfWidth = GfxSettings.Instance().GetScreenWidth()/2f;
		float halfHeight = GfxSettings.Instance().GetScreenHeight()/2f;

		// position buttons
		btn_pause.transform.localPosition = new Vector3(-halfWidth + 40f, halfHeight - 40f, -20f);
		btn_jetpack.transform.localPosition = new Vector3(halfWidth - 100f, halfHeight - 320f, -20f);
		btn_surf.transform.localPosition = new Vector3(halfWidth - 100f, halfHeight - 210f, -20f);
		btn_wingsuit.transform.localPosition = new Vector3(halfWidth - 100f, -halfHeight + 380f, -20f);

		// position credits + labels
		ps_datas.transform.localPosition = new Vector3(halfWidth - ps_datas.width/2f - 20f, halfHeight - ps_datas.height/2f - 10f, -20f);
		
		go_slam_comp.transform.localPosition = new Vector3(-halfWidth + 100f, 0, -20f);
		
		btn_hand.transform.localPosition = new Vector3(280, 100, -1);
		
		lbl_daycount.transform.localPosition = new Vector3(halfWidth - 20, halfHeight - 20, -1);
		
		// Mystery-box badges stack downward at the right edge, starting 80 units below the top.
		// Each shown badge pushes the next one down by its own height, so a 60-high double-stars
		// badge moves the extra-power badge to a yPosAdd of 140. A badge with a zero count is
		// deactivated instead of placed.
		float yPosAdd = 80;
		
		// position mysterybox_buttons
		if(Gamelogic.Me.saveData.Mysterybox_DoubleStars > 0)
		{
			mysterybox_double_stars.transform.localPosition = new Vector3( halfWidth - mysterybox_double_stars.width/2f - 20f, halfHeight - mysterybox_double_stars.height/2f - yPosAdd, -1f);
			yPosAdd += mysterybox_double_stars.height;
		}
		else
		{
			mysterybox_double_stars.gameObject.SetActive(false);
		}
		
		if(Gamelogic.Me.saveData.Mysterybox_ExtraThrowingPower > 0)
		{
			mysterybox_extra_power.transform.localPosition = new Vector3( halfWidth - mysterybox_extra_power.width/2f - 20f, halfHeight - mysterybox_extra_power.height/2f - yPosAdd, -1f);
			yPosAdd += mysterybox_extra_power.height;
		}
		else
		{
			mysterybox_extra_power.gameObject.SetActive(false);
		}
	}

	private void SetLabels()
	{
		// distance / height / speed
		if(Gamelogic.Instance.Froggy != null)
		{
			if(shownDistance != (int) Gamelogic.Instance.Froggy.GetDistance())
			{
				shownDistance = (int) Gamelogic.Instance.Froggy.GetDistance();
				lbl_distance.Text = Smile.FONT_COLOR_HUD_DATA +  string.Empty + shownDistance;	
			}
				
			if(Mathf.Abs(shownHeight - Gamelogic.Instance.Froggy.GetHeight()) > 0.1f)
			{
				shownHeight = Gamelogic.Instance.Froggy.GetHeight();
				lbl_height.Text = Smile.FONT_COLOR_HUD_DATA + string.Empty + shownHeight.ToString("F1");
			}

			if(shownSpeed != (int) Gamelogic.Instance.Froggy.GetSpeed())
			{
				shownSpeed = (int) Gamelogic.Instance.Froggy.GetSpeed();
				lbl_speed.Text = Smile.FONT_COLOR_HUD_DATA +  string.Empty + shownSpeed;	
			}
		}
		else
		{
			lbl_distance.Text = string.Empty;
			lbl_height.Text = string.Empty;
			lbl_speed.Text = string.Empty;
		}
	}

	/// <summary>
	/// A button shows only when the flight widgets are visible, its upgrade is owned and a resource
	/// remains. SetActive is called only when the state differs from the current one.
	/// </summary>
	private void SetActivatorButtons()
	{
		bool active = false;

		// jetpack button active
		active = IsFlyingComponentsVisible &&  Gamelogic.Me.upgrades[Upgrade.Type.Jetpack].Level > 0 && Gamelogic.Instance.Froggy.HasMoreJetpack();
		if(btn_jetpack.gameObject.active != active) btn_jetpack.gameObject.SetActive(active);

		active = IsFlyingComponentsVisible &&  Gamelogic.Me.upgrades[Upgrade.Type.Wingsuit].Level > 0 && Gamelogic.GameMode.wingsuitCollected  > 0;
		if(btn_wingsuit.gameObject.active != active) btn_wingsuit.gameObject.SetActive(active);

		active = IsFlyingComponentsVisible &&  Gamelogic.Me.upgrades[Upgrade.Type.Surf].Level > 0 && Gamelogic.GameMode.surfCollected > 0;
		if(btn_surf.gameObject.active != active) btn_surf.gameObject.SetActive(active);

		active = IsFlyingComponentsVisible && Gamelogic.Me.upgrades[Upgrade.Type.SlamMeter].Level > 0;
		if(go_slam_comp.gameObject.active != active) go_slam_comp.gameObject.SetActive(active);
	}

	private void OnSurfing()
	{
		// Outside the Fly state the tap is ignored; otherwise one surf is spent before switching
		// state.
		if(Gamelogic.GameMode.state == GameMode.State.Fly)
		{
			GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_surf);
			
			Gamelogic.GameMode.OnSurfUse();
			Gamelogic.GameMode.ChangeState(GameMode.State.Surf);
		}
	}

	private void OnWingsuit()
	{
		// Like OnSurfing: it acts only in Fly state, spending a wingsuit and then entering the
		// Wingsuit state.
		if(Gamelogic.GameMode.state == GameMode.State.Fly)
		{
			GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_wingsuit);
			
			Gamelogic.GameMode.OnWingsuitUse();
			
			Gamelogic.GameMode.ChangeState(GameMode.State.Wingsuit);
		}
	}

	// ----------------------------------------------------------------
	private void OnBgrTap()
	{
		Gamelogic.Instance.Froggy.OnTapPress();
		// Updates the activator buttons right after the frog handles the press, instead of waiting
		// for the next Update.
		Refresh();
	}

	private void OnBgrRelease()
	{
		Gamelogic.Instance.Froggy.OnTapRelease();
	}

	// lifes
	// ----------------------------------------------------------------
	private void UpdateJetpackLifes()
	{
		if(jetpackLifes != null && IsFlyingComponentsVisible)
		{
			Upgrade jetpackUpgrade = Gamelogic.Me.upgrades[Upgrade.Type.Jetpack];
			if(jetpackUpgrade.Level > 0)
			{
				int currentLevel = jetpackUpgrade.Level;
				float jetpackUseTime = jetpackUpgrade.Value;
				// The jetpack time Value is split into Level*2 slices, one per icon. With Value 6
				// and Level 3, each slice is 1; after 2.5 seconds of use, 3.5 remain, so icons 0
				// to 3 stay NORMAL and icons 4 and 5 turn DISABLED.
				float lifeUsage = jetpackUseTime / jetpackUpgrade.Level/2.0f;
				
				bool hasMoreJetpack = Gamelogic.Instance.Froggy.HasMoreJetpack();

				for(int i = 0; i < jetpackLifes.Count; i++)
				{
					// Icons past Level*2 are hidden, and all icons are hidden once HasMoreJetpack
					// reports false.
					if(i < currentLevel*2 && hasMoreJetpack)
					{
						jetpackLifes[i].gameObject.SetActive(true);
						jetpackLifes[i].SetControlState((i)*lifeUsage <= jetpackUseTime - Gamelogic.Instance.Froggy.GetJetpackUseTime() ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
					}
					else
					{
						jetpackLifes[i].gameObject.SetActive(false);
					}
				}
			}
		}
	}

	private void UpdateWinsuitLifes()
	{
		if(wingsuitLifes != null && IsFlyingComponentsVisible)
		{
			int wingsuitUpgradeLvl = Gamelogic.Me.upgrades[Upgrade.Type.Wingsuit].Level;
			
			for(int i = 0; i < wingsuitLifes.Count; i++)
			{
				// One icon per collected wingsuit: with 2 collected, icons 0 and 1 show. None show
				// without the upgrade.
				if(i < Gamelogic.GameMode.wingsuitCollected && wingsuitUpgradeLvl   > 0)
				{
					wingsuitLifes[i].gameObject.SetActive(true);
				}
				else
				{
					wingsuitLifes[i].gameObject.SetActive(false);
				}
			}
		}
	}

	private void UpdateSurfLifes()
	{
		if(surfLifes != null && IsFlyingComponentsVisible)
		{
			int surfLevel = Gamelogic.Me.upgrades[Upgrade.Type.Surf].Level;

			for(int i = 0; i < surfLifes.Count; i++)
			{
				// Same rule as the wingsuit row, with one icon per collected surf.
				if(i < Gamelogic.GameMode.surfCollected && surfLevel > 0)
				{
					surfLifes[i].gameObject.SetActive(true);
				}
				else
				{
					surfLifes[i].gameObject.SetActive(false);
				}
			}
		}
	}

	public void SetComponentsVisible(bool visible)
	{
		// The buttons are first forced to match the flag, then SetActivatorButtons immediately
		// narrows them to the ones the upgrades and resources allow.
		IsFlyingComponentsVisible = visible;
		
		btn_jetpack.gameObject.SetActive(visible);
		btn_surf.gameObject.SetActive(visible);
		btn_wingsuit.gameObject.SetActive(visible);
		
		ps_datas.gameObject.SetActive(visible);
		go_slam_comp.SetActive(visible);
		lbl_daycount.gameObject.SetActive(visible);
		
		SetActivatorButtons();
	}

	public void HideComponentsAfterThrow()
	{
		mysterybox_double_stars.gameObject.SetActive(false);
		mysterybox_extra_power.gameObject.SetActive(false);
		
		lbl_daycount.gameObject.SetActive(false);
	}

	public void UpdatePerfectMeter(float value, int count)
	{
		// The bar is written only when its value changes.
		if(pb_slam.Value != value)
		{
			pb_slam.Value = value;
		}
		
		for(int i = 0; i < list_slam_counters.Count; i++)
		{
			// Lights the first count counters: a count of 0 or less lights none, and a count past
			// the list length lights all of them.
			list_slam_counters[i].SetActive(i < count);
		}
	}

	public void ShowBestDistanceMarker(float froggyPosX, float markerPosX)
	{
		bestDistanceMarker.gameObject.SetActive(true);
	}

	public void HideBestDistanceMarker()
	{
		bestDistanceMarker.gameObject.SetActive(false);
	}
	
	public void SetHandVisible(bool visible)
	{
		isHandVisible = visible;
		btn_hand.gameObject.SetActive(visible);
	}
	
	private void UpdateHandEffect()
	{
		// lastTime advances only while the hand is visible, so the first step after the hand
		// reappears can be large; the wrap below then resets the scale to 0.
		if(!isHandVisible) return;
		
		// Grows by 2 per real second, so the pulse repeats about every half second. It uses
		// realtimeSinceStartup, so the pulse keeps running when the time scale is zero.
		handEffectScale += (Time.realtimeSinceStartup - lastTime) * 2.0f;
		lastTime = Time.realtimeSinceStartup;
		
		if(handEffectScale >= 1.0f) handEffectScale = 0;
		
		btn_handEffect.transform.localScale = new Vector3(handEffectScale, handEffectScale, handEffectScale);
	}

	private void Update()
	{
		SetLabels();
		SetActivatorButtons();
		UpdateJetpackLifes();
		UpdateWinsuitLifes();
		UpdateSurfLifes();
		UpdateHandEffect();
		
		// Pauses only while input is enabled and no popup is already open, so the pause screen
		// does not stack on another popup.
		if(Input.GetKey(KeyCode.Escape) && IsInputEnabled && GUIPopUpLayer.Instance.GetActivePopupCounts() == 0)
		{
			GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_pause);
      		// ShowPauseGUI is a coroutine, so it is started on the Gamelogic instance.
      		Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowPauseGUI());
			
      		Gamelogic.GameMode.PauseGameMode(true);
		}
	}

	//--------------------------------------------------------------------
	// input
	//--------------------------------------------------------------------
	private void OnBtn_Pause_Input(ref POINTER_INFO ptr)
	{
		switch(ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			{
				// do not throw
				if(!((UIButton)ptr.targetObj).IsReleaseEnabled)
				{
					return;
				}
				
				if(IsInputEnabled)
				{
					GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_pause);
      				Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowPauseGUI());
					
      				Gamelogic.GameMode.PauseGameMode(true);
				}
				break;
			}
		}
	}
	

	private void OnBtn_Jetpack_Input(ref POINTER_INFO ptr)
	{
		switch(ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			// Any release or sliding off the button stops the jetpack, so lifting or moving the
			// finger never leaves it firing.
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			{
				jetpackOn = false;
				Gamelogic.Instance.Froggy.SetJetPackSound(false);
				break;
			}
			case POINTER_INFO.INPUT_EVENT.PRESS:
			{
				// A press starts the jetpack only above ground (height above 0) and never while
				// surfing.
				if(Gamelogic.Instance.Froggy.GetHeight() > 0 && Gamelogic.GameMode.state != GameMode.State.Surf)
				{
					GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.ingame, GoogleAnalytics.eGAEventCategories.ingame, GoogleAnalytics.eGAEventActions.ingame_jetpack);
					jetpackOn = true;
					Gamelogic.Instance.Froggy.SetJetPackSound(true);
				}
				break;
			}
		}
	}

	private void OnBtn_Surf_Input(ref POINTER_INFO ptr)
	{
		switch(ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			{
				OnSurfing();
				break;
			}
		}
	}
	
	private void OnBtn_Wingsuit_Input(ref POINTER_INFO ptr)
	{
		switch(ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			{
				OnWingsuit();
				break;
			}
		}
	}

	private void OnBtn_BtnBgr_Input(ref POINTER_INFO ptr)
	{
		switch(ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
			{
				OnBgrTap();
				break;
			}
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			{
				OnBgrRelease();
				
				// A flick is a drag that moves more than 10 units on either axis and is released
				// within 0.25 s. For example, a start at (100,100) and a release at (160,100)
				// after 0.2 s gives a diff of (-60,0), which flips to (60,0) and is passed on as
				// (1,0).
				if(flickStartPos != Vector3.zero)
				{
					Vector3 diff = (flickStartPos - Input.mousePosition);
					if(Mathf.Abs(diff.x) > 10 || Mathf.Abs(diff.y) > 10)
					{
						if(Mathf.Abs(Time.time - flickStartTime) <= 0.25f)
						{
							// The difference runs from the release point back to the start, so
							// both axes are flipped to give the direction of the swipe.
							diff *= -1;
							
							Gamelogic.Instance.Froggy.OnFlick(diff.normalized);
						}
					}
					// Cleared whether or not a flick fired, so the next drag starts fresh.
					flickStartPos = Vector3.zero;
				}
				break;
			}
			case POINTER_INFO.INPUT_EVENT.DRAG:
			{
				// Only the first DRAG event of a gesture records the start point and time.
				if(flickStartPos == Vector3.zero)
				{
					flickStartPos = Input.mousePosition;
					flickStartTime = Time.time;
				}
				break;
			}
		}
	}
}
