/*
 * Confirmation popup for wiping saved progress. Yes resets the save data, reloads the user,
 * refreshes the main menu and closes; no just closes the popup.
 */
using UnityEngine;

public class ResetPopupGUI : GUIPopUp
{
		public UIButton btn_yes;
		public UIButton btn_no;

		public SpriteText lbl_title;
		public SpriteText lbl_desc;

		public void Init(){
				InitLabels();
				InitButtons();

				BlackGUIBehind();
		}

		void InitLabels(){
				lbl_title.Text = "Reset game to start again?";
				lbl_desc.Text = "Your upgrades, coins and stats will be reset.\nTHIS ACTION CANNOT BE UNDONE!\n\nBut you can enjoy the whole Froggy experience again!";
		}

		void InitButtons(){
				btn_yes.SetInputDelegate(OnBtn_Yes_Input);
				btn_no.SetInputDelegate(OnBtn_No_Input);
		}

		private void OnBtn_Yes_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;

						// Achievement progress and paid status are read before Reset and written
						// back after LoadUser, so these two values survive the wipe while the rest
						// of the save data is reset.
						int gameCenter_Maximus = Gamelogic.Me.saveData.GameCenter_Maximus;
						bool isPaid = Gamelogic.Me.saveData.IsPaidUser;
						
						Gamelogic.Me.saveData.Reset();

						Gamelogic.Me.LoadUser();

						Gamelogic.Me.saveData.GameCenter_Maximus = gameCenter_Maximus;
						Gamelogic.Me.saveData.IsPaidUser = isPaid;

						GUIBarLayer.Instance.RefreshMainMenu();
						// The mute state of the background music is re-synced from the reset save
						// data, because the music flag may have changed.
						GameObject.Find("BGMusic").audio.mute = !Gamelogic.Me.saveData.IsMusicEnabled;

						GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.mainmenu, GoogleAnalytics.eGAEventActions.mainmenu_resetprogress);
						GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.mainMenu, GoogleAnalytics.eGAEventCategories.user, GoogleAnalytics.eGAEventActions.user_resetcounter);
						Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
						break;
				}

		}

		private void OnBtn_No_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;
						Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
						break;
				}
		}
}
