using UnityEngine;
using System.Collections;

/// <summary>
/// Result screen after the frog sinks. GUIPopUpLayer.ShowEndGame waits until it is closed, so the
/// next step (the shop, whose Continue starts the next run) is started from here, hosted on
/// Gamelogic.Instance so it outlives the popup.
/// </summary>
public class EndGameGUI : GUIPopUp
{
	public UIButton btn_continue;

	public SpriteText lbl_title;
	public SpriteText lbl_distance;
	public SpriteText lbl_height;
	public SpriteText lbl_speed;
	public SpriteText lbl_stars;
	public SpriteText lbl_cash;
	public SpriteText lbl_firstlava;
	public SpriteText lbl_challenge;

	GameResult Result;

	/// <summary>
	/// Set on the first continue tap; a touch may deliver both RELEASE and TAP, and the popup must
	/// close only once.
	/// </summary>
	bool continued;

	public IEnumerator Init(GameResult result)
	{
		Result = result;

		BlackGUIBehind();
		InitLabels();
		InitButtons();

		yield return true;
	}

	void InitButtons()
	{
		btn_continue.SetInputDelegate(OnBtn_Continue_Input);
	}

	/// <summary>
	/// Distance and speed are shown truncated and height with one decimal, as the HUD shows them. A
	/// value above its previous best (the last_* fields) is shown in the best colour and marked.
	/// </summary>
	void InitLabels()
	{
		lbl_title.Text = Smile.FONT_COLOR_ENDGAME_BASE + "Day " + Gamelogic.Me.saveData.JumpAttempts;

		lbl_distance.Text = GetStatText("Distance", ((int)Result.frog_distance).ToString() + " m", Result.frog_distance > Result.last_frog_distance);
		lbl_height.Text = GetStatText("Height", Result.frog_height.ToString("F1") + " m", Result.frog_height > Result.last_frog_height);
		lbl_speed.Text = GetStatText("Speed", ((int)Result.frog_speed).ToString(), Result.frog_speed > Result.last_frog_speed);
		lbl_stars.Text = GetStatText("Stars", Result.stars.ToString(), Result.stars > Result.last_stars);

		lbl_cash.Text = Smile.FONT_COLOR_ENDGAME_BASE + "Cash" + Smile.NBSP + Smile.FONT_COLOR_ENDGAME_CASH + "+" + Result.cash;

		// Shown only on the run that reached the lava for the first time.
		if (Result.firstLavaJumped){
			lbl_firstlava.Text = Smile.FONT_COLOR_ENDGAME_BEST + "You reached the lava!";
		}
		else{
			lbl_firstlava.Text = string.Empty;
		}
		lbl_firstlava.gameObject.SetActive(Result.firstLavaJumped);

		lbl_challenge.Text = string.Empty;
	}

	string GetStatText(string caption, string value, bool isNewBest)
	{
		string text = Smile.FONT_COLOR_ENDGAME_BASE + caption + Smile.NBSP;
		if (isNewBest){
			text += Smile.FONT_COLOR_ENDGAME_BEST + value + " New best!";
		}
		else{
			text += value;
		}
		return text;
	}

	/// <summary>
	/// Reached through GUIPopUpLayer.RefreshEndGameGUIChallengeResult from an online result.
	/// </summary>
	public void RefreshChallengeResult(int playerCount)
	{
		lbl_challenge.Text = Smile.FONT_COLOR_ENDGAME_BASE + "You beat " + playerCount + " players!";
	}

	#region INPUT events

	private void OnBtn_Continue_Input(ref POINTER_INFO ptr){
		switch(ptr.evt) {
		case POINTER_INFO.INPUT_EVENT.RELEASE:
		case POINTER_INFO.INPUT_EVENT.TAP:
			if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
				return;
			if(continued)
				return;
			continued = true;
			Gamelogic.Instance.StartCoroutine(Continue_OnClick());
			break;
		}
	}

	#endregion

	/// <summary>
	/// Closes this popup (which ends ShowEndGame's wait), counts towards the interstitial ad, then
	/// opens the shop; its Continue starts the next run.
	/// </summary>
	IEnumerator Continue_OnClick(){
		yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());

		Gamelogic.Instance.sendPlayHavenAdvertRequest();

		yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowUpgradeGUI(UpgradeGUI.eContinueType.startNewGameMode));
	}
}
