/*
 * Drives the main-menu bar. It lays out the buttons relative to the screen size, shows the saved
 * best distance and the music and voice toggles from the shared save data, and routes button taps
 * to analytics, store links, the reset popup and game start. Awake positions everything first.
 * Init must then be called to wire the input delegates and set the Inited flag, because every tap
 * handler ignores input until that flag is true. Start runs two seconds later to play the mascot
 * animation, attach the more-games badge and load ads. Refresh re-reads the save data when it
 * changes outside this menu.
 */
using UnityEngine;
using System.Collections;

public class MainMenuGUI : GUIBar
{
		public UIButton btn_gamecenter;
		public UIButton btn_moregames;
		public UIButton btn_music_on;
		public UIButton btn_music_off;
		public UIButton btn_voice_on;
		public UIButton btn_voice_off;
		public UIButton btn_play;
		public UIButton btn_froggy_logo;
		public UIButton btn_resetprogress;
		public UIButton btn_swarm;
		public UIButton btn_appstore;
		public UIButton btn_googleplay;
		public UIButton btn_kongregate;
		public UIButton btn_longestjump;

		public SpriteText lbl_longestjump;

		/// <summary>
		/// SetMoreGamesNotification clones this prefab once and keeps the clone in
		/// more_games_notification, so later calls only update its count.
		/// </summary>
		public NotificationButton more_games_notification_prefab;
		NotificationButton more_games_notification;

		/// <summary>
		/// Init sets this as its last step. Until then each input handler drops taps, so a button
		/// pressed before wiring is finished does nothing.
		/// </summary>
		bool Inited;

		/// <summary>
		/// These steps run before Inited is set, so labels and toggle states already match the save
		/// data when taps start being accepted. After that, Init requests the badge count and
		/// registers a coin provider for the store.
		/// </summary>
		public void Init(){
				InitButtons();
				SetLabels();
				ReInitMusicButtons();
				Inited = true;

				PlayHavenManager.instance.BadgeRequest();
				SwarmStore.addCoinProvider(SwarmStore.CoinProvider.GOOGLE_PLAY);
		}

		void Awake(){
				// The screen half-sizes put the origin at screen center, so each button is offset
				// inward from a corner or edge. With a 1024x768 screen, halfWidth is 512 and
				// halfHeight is 384, so the play button lands at (342, -214), which is 170 units
				// in from the bottom-right corner. All buttons use z -10.
				float halfWidth = GfxSettings.Instance().GetScreenWidth()/2f;
				float halfHeight = GfxSettings.Instance().GetScreenHeight()/2f;

				btn_froggy_logo.transform.localPosition = new Vector3(-halfWidth + 210, halfHeight - 120, -10);
				btn_play.transform.localPosition = new Vector3(halfWidth - 170, -halfHeight + 170, -10);
				btn_moregames.transform.localPosition = new Vector3(-halfWidth + 80, -halfHeight + 140, -10);
				btn_resetprogress.transform.localPosition = new Vector3(-halfWidth + 80, -halfHeight + 40, -10);
				btn_longestjump.transform.localPosition = new Vector3(0, -halfHeight + 65, -10);
				btn_music_on.transform.localPosition = new Vector3(halfWidth - 80, halfHeight - 60, -10);
				// The off variant takes the on variant's position, so switching visibility swaps
				// them in place. The voice pair and btn_gamecenter/btn_swarm share positions the
				// same way.
				btn_music_off.transform.localPosition = btn_music_on.transform.localPosition;
				btn_voice_on.transform.localPosition = new Vector3(halfWidth - 180, halfHeight - 100, -10);
				btn_voice_off.transform.localPosition = btn_voice_on.transform.localPosition;
				btn_gamecenter.transform.localPosition = new Vector3(halfWidth - 120, halfHeight - 210, -10);
				btn_swarm.transform.localPosition = new Vector3(halfWidth - 120, halfHeight - 210, -10);
		}

		/// <summary>
		/// This runs as a coroutine. The two-second wait holds back the mascot animation, the badge
		/// and the ad calls until after the menu has appeared.
		/// </summary>
		IEnumerator Start(){
				yield return new WaitForSeconds(2f);
				transform.FindChild("bgrs").FindChild("froggy").animation.Play("MainMenuFroggy");
				SetMoreGamesNotification();
				HeyzapLib.load(true);
				HeyzapLib.enableAds();
		}

		/// <summary>
		/// btn_swarm gets the gamecenter handler while btn_gamecenter itself is hidden. The three
		/// store buttons and btn_swarm are wired but then deactivated, so their handlers stay idle
		/// until something enables them.
		/// </summary>
		void InitButtons(){
				btn_swarm.SetInputDelegate(OnBtn_Gamecenter_Input);
				btn_gamecenter.gameObject.SetActive(false);
				btn_moregames.SetInputDelegate(OnBtn_MoreGames_Input);
				btn_resetprogress.SetInputDelegate(OnBtn_ResetProgress_Input);
				btn_music_on.SetInputDelegate(OnBtn_MusicOn_Input);
				btn_music_off.SetInputDelegate(OnBtn_MusicOff_Input);
				btn_voice_on.SetInputDelegate(OnBtn_VoiceOn_Input);
				btn_voice_off.SetInputDelegate(OnBtn_VoiceOff_Input);
				btn_play.SetInputDelegate(OnBtn_Play_Input);
				btn_appstore.SetInputDelegate(OnBtn_Appstore_Input);
				btn_googleplay.SetInputDelegate(OnBtn_Googleplay_Input);
				btn_kongregate.SetInputDelegate(OnBtn_Kongregate_Input);

				btn_appstore.gameObject.SetActive(false);
				btn_googleplay.gameObject.SetActive(false);
				btn_kongregate.gameObject.SetActive(false);
				btn_swarm.gameObject.SetActive(false);
		}

		IEnumerator positionThis(){
				yield return 1;
		}

		/// <summary>
		/// Exactly one button of each on/off pair is active, matching the saved flag. The
		/// FakeAnimation3D on each button receives the opposite of that button's visibility.
		/// </summary>
		void ReInitMusicButtons(){
				btn_music_on.gameObject.SetActive(Gamelogic.Me.saveData.IsMusicEnabled);
				btn_music_off.gameObject.SetActive(!Gamelogic.Me.saveData.IsMusicEnabled);
				btn_voice_on.gameObject.SetActive(Gamelogic.Me.saveData.IsVoiceEnabled);
				btn_voice_off.gameObject.SetActive(!Gamelogic.Me.saveData.IsVoiceEnabled);

				btn_music_on.GetComponent<FakeAnimation3D>().SetCompleted(!Gamelogic.Me.saveData.IsMusicEnabled);
				btn_music_off.GetComponent<FakeAnimation3D>().SetCompleted(Gamelogic.Me.saveData.IsMusicEnabled);
				btn_voice_on.GetComponent<FakeAnimation3D>().SetCompleted(!Gamelogic.Me.saveData.IsVoiceEnabled);
				btn_voice_off.GetComponent<FakeAnimation3D>().SetCompleted(Gamelogic.Me.saveData.IsVoiceEnabled);
		}

		void SetLabels(){
				// With no best distance yet (zero or less), the button holding the label is
				// hidden. Otherwise the int cast truncates the value, so 57.8 shows as 57 after
				// the black colour prefix.
				if(Gamelogic.Me.saveData.BestDistance > 0){
						btn_longestjump.gameObject.SetActive(true);
						lbl_longestjump.Text = Smile.FONT_COLOR_BLACK + "" + (int)Gamelogic.Me.saveData.BestDistance + "";
				}
				else{
						btn_longestjump.gameObject.SetActive(false);
				}
		}

		public void SetMoreGamesNotification(){
				// The badge is created lazily on the first call and parented to the more-games
				// button at local (30, 30, -1), which puts it up and right of the button's origin
				// and slightly in front.
				if(more_games_notification == null){
						more_games_notification = Instantiate(more_games_notification_prefab) as NotificationButton;
						more_games_notification.transform.parent = btn_moregames.transform;
						more_games_notification.transform.localPosition = new Vector3(30, 30, -1);
				}
				more_games_notification.SetNotification(Gamelogic.Instance.MoreGamesCounter);
				// The scale is forced back to 1 on every call, after the clone has been
				// reparented.
				more_games_notification.transform.localScale = new Vector3(1, 1, 1);
		}

		/// <summary>
		/// Only labels and toggles are re-read here. The layout from Awake and the wiring from Init
		/// stay as they are.
		/// </summary>
		public void Refresh(){
				SetLabels();
				ReInitMusicButtons();
		}

		#region INPUT events

		/// <summary>
		/// Every handler in this class follows the same pattern. It accepts both RELEASE and TAP,
		/// ignores a button whose release is disabled, and does nothing before Init. This one
		/// records analytics and checks in with the ad library when that library reports support.
		/// </summary>
		private void OnBtn_Gamecenter_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								if(HeyzapLib.isSupported())
										HeyzapLib.checkin();
								GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.gameCenter);
								GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.mainmenu, GoogleAnalytics.eGAEventActions.mainmenu_gamecenter);
						}
						break;
				}
		}

		private void OnBtn_MoreGames_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								// The request coroutine runs on the game-logic object rather than
								// on this menu, so it keeps running if the menu bar closes.
								Gamelogic.Instance.StartCoroutine(Gamelogic.Instance.sendPlayHavenMoreGamesReqest());
								GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.playhavenMoreGames);
								GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.mainmenu, GoogleAnalytics.eGAEventActions.mainmenu_moregames);
						}
						break;
				}
		}

		private void OnBtn_ResetProgress_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited)
								Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowResetPopup());
						break;
				}
		}

		/// <summary>
		/// The on button is the one shown while music plays, so tapping it turns music off. The
		/// saved flag is cleared, the pair is swapped, and the scene object named BGMusic is muted
		/// at once.
		/// </summary>
		private void OnBtn_MusicOn_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								Gamelogic.Me.saveData.IsMusicEnabled = false;
								ReInitMusicButtons();
								GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.mainmenu, GoogleAnalytics.eGAEventActions.mainmenu_musicOn);
								GameObject.Find("BGMusic").audio.mute = true;
						}
						break;
				}
		}

		/// <summary>
		/// This mirrors the on handler: it sets the flag, swaps the pair back and unmutes BGMusic.
		/// </summary>
		private void OnBtn_MusicOff_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								Gamelogic.Me.saveData.IsMusicEnabled = true;
								ReInitMusicButtons();
								GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.mainmenu, GoogleAnalytics.eGAEventActions.mainmenu_musicOff);
								GameObject.Find("BGMusic").audio.mute = false;
						}
						break;
				}
		}

		private void OnBtn_Appstore_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								// Application.OpenURL hands the store page to the system, which
								// leaves the game to show it.
								string url = "https://appstore.example/app/froggy-splash";
								Application.OpenURL(url);
						}
						break;
				}
		}

		private void OnBtn_Googleplay_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								string url = "https://playstore.example/apps/details?id=com.example.froggysplash";
								Application.OpenURL(url);
						}
						break;
				}
		}

		private void OnBtn_Kongregate_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								string url = "http://games.example/froggy-splash";
								Application.OpenURL(url);
						}
						break;
				}
		}

		/// <summary>
		/// The voice toggles only change the saved flag and the button pair. Nothing here mutes a
		/// sound source.
		/// </summary>
		private void OnBtn_VoiceOn_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								Gamelogic.Me.saveData.IsVoiceEnabled = false;
								ReInitMusicButtons();
								GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.mainmenu, GoogleAnalytics.eGAEventActions.mainmenu_voiceOn);
						}
						break;
				}
		}

		private void OnBtn_VoiceOff_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								Gamelogic.Me.saveData.IsVoiceEnabled = true;
								ReInitMusicButtons();
								GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.mainmenu, GoogleAnalytics.eGAEventActions.mainmenu_voiceOff);
						}
						break;
				}
		}

		private void OnBtn_Play_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						if(Inited){
								GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.mainmenu, GoogleAnalytics.eGAEventActions.mainmenu_playButton);
								// The menu bar is closed first. A player with zero jump attempts
								// goes straight into a new game. Anyone else sees the upgrade
								// screen, which is passed startNewGameMode as its continuation.
								GUIBarLayer.Instance.CloseActivePanel(GUILayerBars.bar_mainMenu);
								if(Gamelogic.Me.saveData.JumpAttempts == 0)
										Gamelogic.Instance.StartCoroutine(StartNewGameMode());
								else
										Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowUpgradeGUI(UpgradeGUI.eContinueType.startNewGameMode));
						}
						break;
				}
		}

		#endregion

		/// <summary>
		/// The order of steps matters. Any open popup is closed instantly, the loading popup is
		/// shown and awaited, the game mode is built, and the loading popup is closed. Only then is
		/// the mode told it is shown, and that call is skipped if no game mode exists after
		/// startup.
		/// </summary>
		IEnumerator StartNewGameMode(){
				GUIPopUpLayer.Instance.CloseActivePopUpInstant();

				yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowIngameLoading());

				yield return Gamelogic.Instance.StartCoroutine(Gamelogic.Instance.StartGameMode());

				yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());

				if(Gamelogic.GameMode != null)
						Gamelogic.GameMode.OnGameModeShow();
		}
}
