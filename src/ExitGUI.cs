using UnityEngine;

/// <summary>
/// "Quit game?" confirmation, opened by Escape (Android Back) on the main menu.
/// </summary>
public class ExitGUI : GUIPopUp
{
	public UIButton btn_yes;
	public UIButton btn_no;

	public SpriteText lbl_title;
	public SpriteText lbl_desc;

	/// <summary>
	/// Set on the first "no" tap, so one touch closes only this popup and not the one below.
	/// </summary>
	bool closing;

	public void Init(){
		InitLabels();
		InitButtons();

		BlackGUIBehind();
	}

	void InitLabels(){
		lbl_title.Text = "Quit game?";
		lbl_desc.Text = "Do you really want to leave Froggy?";
	}

	void InitButtons(){
		btn_yes.SetInputDelegate(OnBtn_Yes_Input);
		btn_no.SetInputDelegate(OnBtn_No_Input);
	}

	#region INPUT events

	private void OnBtn_Yes_Input(ref POINTER_INFO ptr){
		switch(ptr.evt) {
		case POINTER_INFO.INPUT_EVENT.RELEASE:
		case POINTER_INFO.INPUT_EVENT.TAP:
			if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
				return;
			Application.Quit();
			break;
		}
	}

	private void OnBtn_No_Input(ref POINTER_INFO ptr){
		switch(ptr.evt) {
		case POINTER_INFO.INPUT_EVENT.RELEASE:
		case POINTER_INFO.INPUT_EVENT.TAP:
			if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
				return;
			if(closing)
				return;
			closing = true;
			Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
			break;
		}
	}

	#endregion
}
