/*
 * Shows a closed mystery box, opens it on a tap to reveal the reward icon and text, and writes the
 * reward to save data when OK is pressed. Init must receive the box first, since every later step
 * reads its Type. Opening the box marks it accepted and advances an achievement counter. OK
 * applies the reward and then closes the popup.
 */
using UnityEngine;

public class MysteryBoxGUI : GUIPopUp
{
		public UIButton btn_ok;

		public SpriteText lbl_description;

		public PackedSprite ps_title_click;
		public PackedSprite ps_title_tap;

		public UIButton btn_base_icon;
		public UIButton btn_coin;
		public UIButton btn_power;
		public UIButton btn_double_stars;
		public UIButton btn_second_chance;

		/// <summary>
		/// The label, icon and reward code all read this box, so it must be set through Init before
		/// any tap.
		/// </summary>
		MysteryBox MBox;

		int tapCounter;
		/// <summary>
		/// This is the number of taps needed before the box opens. At 1, the first tap opens it.
		/// </summary>
		static int MAX_TAP_TO_OPEN = 1;

		public void Init(MysteryBox mBox){
				MBox = mBox;

				InitButtons();
				BlackGUIBehind();
				SetIconVisible(true);
		}

		void InitButtons(){
				btn_ok.SetInputDelegate(OnBtn_Ok_Input);
				btn_base_icon.SetInputDelegate(OnBtn_BaseIcon_Input);

				lbl_description.Text = string.Empty;

				// This is fixed to true, so the tap title shows and the click title stays hidden.
				bool isClick = true;
				ps_title_click.gameObject.SetActive(!isClick);
				ps_title_tap.gameObject.SetActive(isClick);
		}

		/// <summary>
		/// Extra coin shows the amount, so a PlusCoin of 50 gives "+50". Any type without a case
		/// shows its enum name.
		/// </summary>
		void SetLabels(){
				switch (MBox.Type) {
				case MysteryBox.eType.extra_coin:
						lbl_description.Text = "+"+MBox.PlusCoin+"";
						break;
				case MysteryBox.eType.second_chance:
						lbl_description.Text = "Second Chance!";
						break;
				case MysteryBox.eType.double_stars:
						lbl_description.Text = "Double stars next time";
						break;
				case MysteryBox.eType.extra_throwing_power:
						lbl_description.Text = "Extra throwing power next time";
						break;
				case MysteryBox.eType.empty:
						lbl_description.Text = "Nothing here";
						break;
				default:
						lbl_description.Text = string.Empty+MBox.Type;
						break;
				}
		}

		/// <summary>
		/// The base state shows only the closed box and hides OK. The revealed state hides the box,
		/// shows OK and at most one reward icon. The empty type has no icon case, so only its label
		/// appears.
		/// </summary>
		void SetIconVisible(bool isBase){

				btn_base_icon.gameObject.SetActive(isBase);
				btn_ok.gameObject.SetActive(!isBase);

				btn_coin.gameObject.SetActive(false);
				btn_power.gameObject.SetActive(false);
				btn_second_chance.gameObject.SetActive(false);
				btn_double_stars.gameObject.SetActive(false);

				if(!isBase){
						switch (MBox.Type) {
						case MysteryBox.eType.extra_coin:
								btn_coin.gameObject.SetActive(true);
								break;
						case MysteryBox.eType.extra_throwing_power:
								btn_power.gameObject.SetActive(true);
								break;
						case MysteryBox.eType.second_chance:
								btn_second_chance.gameObject.SetActive(true);
								break;
						case MysteryBox.eType.double_stars:
								btn_double_stars.gameObject.SetActive(true);
								break;
						}
						SetLabels();
				}

		}

		#region INPUT events

		private void OnBtn_Ok_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;

						// Stars and power stack as counters, and coins add the box's amount.
						// Second chance is set to 1, so repeated boxes do not stack it. An empty
						// box adds nothing.
						switch (MBox.Type) {
						case MysteryBox.eType.double_stars:
								Gamelogic.Me.saveData.Mysterybox_DoubleStars++;
								break;
						case MysteryBox.eType.extra_coin:
								Gamelogic.Me.saveData.Mysterybox_ExtraCoin += MBox.PlusCoin;
								break;
						case MysteryBox.eType.extra_throwing_power:
								Gamelogic.Me.saveData.Mysterybox_ExtraThrowingPower++;
								break;
						case MysteryBox.eType.second_chance:
								Gamelogic.Me.saveData.Mysterybox_SecondChance = 1;
								break;
						}

						Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
						break;
				}
		}
		private void OnBtn_BaseIcon_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						// Taps after the box has opened fall through, so each popup instance opens
						// its box once. The achievement counter stops at 20 and unlocks the
						// achievement on the tap that reaches 20.
						if(tapCounter < MAX_TAP_TO_OPEN){
								tapCounter ++;
								if(tapCounter == MAX_TAP_TO_OPEN){
										MBox.IsAccepted = true;
										SetIconVisible(false);
										if(Gamelogic.Me.saveData.GameCenter_OpenMysterBox < 20){
												Gamelogic.Me.saveData.GameCenter_OpenMysterBox ++;
												if(Gamelogic.Me.saveData.GameCenter_OpenMysterBox >= 20)
														HeyzapLib.unlockAchievement("hYc");
										}

								}
						}

						break;
				}
		}

		#endregion
}
