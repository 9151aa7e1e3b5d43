/*
 * Pause popup shown over a running game mode, with continue, main menu, retry and upgrade actions.
 * Each tap starts its coroutine on the game-logic object, so the sequence outlives this popup once
 * the popup is closed. Each sequence closes this popup and then resumes the game, tears it down,
 * restarts it or hands over to the upgrade screen.
 */
using UnityEngine;
using System.Collections;

public class PauseGUI : GUIPopUp
{
		public PackedSprite ps_right_panel;

		public UIButton btn_continue;
		public UIButton btn_mainmenu;
		public UIButton btn_retry;
		public UIButton btn_upgrade;

		public void Init(){
				InitButtons();
				positionThis();
				BlockGUIBehind();
		}

		void InitButtons(){
				btn_continue.SetInputDelegate(OnBtn_Continue_Input);
				btn_mainmenu.SetInputDelegate(OnBtn_MainMenu_Input);
				btn_retry.SetInputDelegate(OnBtn_Retry_Input);
				btn_upgrade.SetInputDelegate(OnBtn_Upgrade_Input);
		}

		void positionThis(){
				// The panel's center is placed half its width in from the right edge of the
				// screen. With a screen width of 960 and a panel width of 300, it sits at x 330.
				float halfWidth = GfxSettings.Instance().GetScreenWidth()/2;
				ps_right_panel.transform.localPosition = new Vector3(halfWidth - ps_right_panel.width/2, 0, -20);
		}

		#region INPUT events

		private void OnBtn_Continue_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						Gamelogic.Instance.StartCoroutine(Continue_OnClick());
						break;
				}

		}

		private void OnBtn_MainMenu_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						Gamelogic.Instance.StartCoroutine(MainMenu_OnClick());
						break;
				}
		}

		private void OnBtn_Retry_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						Gamelogic.Instance.StartCoroutine(Retry_OnClick());
						break;
				}
		}

		private void OnBtn_Upgrade_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						Gamelogic.Instance.StartCoroutine(Upgrade_OnClick());
						break;
				}
		}

		#endregion

		#region Button methods

		/// <summary>
		/// The game is unpaused before the game mode is destroyed. This popup's close and the main
		/// menu's opening are then each awaited in turn.
		/// </summary>
		IEnumerator MainMenu_OnClick(){
				//resume object logic
				Gamelogic.GameMode.PauseGameMode(false);


				Gamelogic.Instance.DestroyGameMode();

				// hide myself
				yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());


				//show table
				yield return Gamelogic.Instance.StartCoroutine(GUIBarLayer.Instance.ShowMainMenu());

		}

		/// <summary>
		/// This follows the same sequence as starting a new game from the main menu: instant close,
		/// loading popup, build the mode, close the loading popup, then notify the mode if one
		/// exists.
		/// </summary>
		IEnumerator Retry_OnClick(){

				GUIPopUpLayer.Instance.CloseActivePopUpInstant();

				yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowIngameLoading());

				// logic - starter
				yield return Gamelogic.Instance.StartCoroutine(Gamelogic.Instance.StartGameMode());

				// show gui after all started
				yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());

				if(Gamelogic.GameMode != null)
						Gamelogic.GameMode.OnGameModeShow();
		}

		/// <summary>
		/// The popup is fully closed before the upgrade screen opens with continueGameMode as its
		/// continuation type.
		/// </summary>
		IEnumerator Upgrade_OnClick(){
				// hide myself
				yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());

				// start upgrade GUI.....

				yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowUpgradeGUI(UpgradeGUI.eContinueType.continueGameMode));
		}

		// close pause popup
		IEnumerator Continue_OnClick(){
				//close itself
				yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
				//resume object logic
				Gamelogic.GameMode.PauseGameMode(false);
		}

		#endregion

}
