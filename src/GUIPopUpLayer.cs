/*
 * Keeps a stack of popups made from the prefabs in popupLayerElements, each picked by the integer
 * value of a GUILayerPopUps entry, and reached through the static Instance set in Awake. Most Show
 * coroutines poll until no popup is animating, push their popup through ShowPopUp, then set up and
 * cache the panel component. They then poll until the stack is shorter than the depth their popup
 * was pushed at. Closing only ever touches the top entry: its hide animation plays, it is
 * destroyed and popped, and the entry beneath is made active again. The cached panel fields let
 * refresh calls reach the open panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIPopUpLayer : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one callers such as DayCounterGUI
	/// reach.
	/// </summary>
	public static GUIPopUpLayer Instance;
	/// <summary>
	/// GetMinimumZPosition starts from this value, so the minimum it returns is never above it.
	/// </summary>
	public float ZPosition;
	
	/// <summary>
	/// Each panel field caches the component of the last popup of that kind shown. ShowPopUp is
	/// handed it, and when it is non-null the current top popup is removed before the new one is
	/// pushed.
	/// </summary>
	private UpgradeGUI upgradePanel;
	private PauseGUI pausePanel;
	private IAP_Screen iapPanel;
	private EndGameGUI endgamePanel;
	private IngameLoading ingameLoadingPanel;
	private MysteryBoxGUI mysteryboxPanel;
	private TutorialGUI tutorialPanel;
	private ResetPopupGUI resetPopup;
	private ExitGUI exitPopup;
	private DayCounterGUI dayCounterPopup;
	private PopupOK popupOK;
	
	/// <summary>
	/// Indexed by (int)GUILayerPopUps; when the index is not below Count, addActivePopUp refuses
	/// that popup.
	/// </summary>
	public List<GUIPopUp> popupLayerElements = new List<GUIPopUp>();
	/// <summary>
	/// The last element is the top popup, and only the top is ever removed.
	/// </summary>
	private List<GUIPopUp> activePopups = new List<GUIPopUp>();
	
	/// <summary>
	/// Returns null when the stack is empty.
	/// </summary>
	public GUIPopUp GetTopPopup()
	{
		if (activePopups.Count > 0){
			return activePopups[activePopups.Count-1];
		}
		return null;
	}
	
	public int GetActivePopupCounts()
	{
		return activePopups.Count;
	}
	
	/// <summary>
	/// True while any popup on the stack, not just the top, reports an animation; the Show
	/// coroutines poll this before opening a new popup.
	/// </summary>
	public bool IsPlayingAnimation()
	{
		foreach(GUIPopUp popup in activePopups)
		{
			if (popup.isPlayingAnimation){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Finds the smallest local z among active popups, starting from ZPosition and ignoring any z
	/// at or below -500. For example, ZPosition 0 with popups at -100 and -600 gives -100.
	/// </summary>
	private float GetMinimumZPosition()
	{
		float minZ = ZPosition;
		foreach(GUIPopUp popup in activePopups)
		{
			if (popup.transform.localPosition.z < minZ){
				if (popup.transform.localPosition.z > -500f){
					minZ = popup.transform.localPosition.z;
				}
			}
		}
		return minZ;
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Instantiates the prefab for the ID under this transform and pushes it as the new top. It
	/// returns false and changes nothing when popupLayerElements has no entry at that index.
	/// </summary>
	private bool addActivePopUp(GUILayerPopUps popup)
	{
		if (popupLayerElements.Count > (int)popup){
			EnableActivePopupControl(true);
			GUIPopUp newPopup = Instantiate(popupLayerElements[(int)popup]) as GUIPopUp;
			newPopup.transform.parent = transform;
			newPopup.gameObject.active = true;
			// The popup that was on top is set 100 below the current minimum before the new one is
			// added. For example, ZPosition 0 with one popup at 0 moves that popup to -100.
			if (activePopups.Count > 0){
				activePopups[activePopups.Count-1].SetZ(GetMinimumZPosition() - 100f);
			}
			activePopups.Add(newPopup);
			if (activePopups.Count > 0){
				activePopups[activePopups.Count-1].SetActive();
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Destroys and pops the top popup, then reactivates the one beneath. On an empty stack it only
	/// signals that no popup is active.
	/// </summary>
	private void remActivePopUp()
	{
		if (activePopups.Count > 0){
			Destroy(activePopups[activePopups.Count-1].gameObject);
			activePopups.RemoveAt(activePopups.Count-1);
			if (activePopups.Count > 0){
				activePopups[activePopups.Count-1].SetActive();
			}
		}
		if (activePopups.Count == 0){
			EnableActivePopupControl(false);
		}
	}
	
	private void EnableActivePopupControl(bool enable)
	{
	}
	
	/// <summary>
	/// The popup argument is only tested for null. When it is non-null, whatever is on top is
	/// removed, even if the push then fails. Returns whether a prefab existed for ID.
	/// </summary>
	public bool ShowPopUp(GUIPopUp popup, GUILayerPopUps ID)
	{
		if (popup != null){
			remActivePopUp();
		}
		return addActivePopUp(ID);
	}
	
	/// <summary>
	/// Waits for the top popup's hide animation, run through Gamelogic's coroutine runner, then
	/// removes that popup and yields until the end of the frame.
	/// </summary>
	public IEnumerator CloseActivePopUp()
	{
		if (activePopups.Count > 0){
			yield return Gamelogic.Instance.StartCoroutine(activePopups[activePopups.Count-1].PlayHideAnimation());
		}
		remActivePopUp();
		yield return new WaitForEndOfFrame();
	}
	
	/// <summary>
	/// The count is read first because every close shrinks the list. The closes run one after
	/// another, so three open popups play three hide animations in turn.
	/// </summary>
	public IEnumerator CloseActivePopUps()
	{
		int activePopupCount = activePopups.Count;
		if (activePopupCount > 0){
			for (int i = 0; i < activePopupCount; i++){
				yield return Gamelogic.Instance.StartCoroutine(CloseActivePopUp());
			}
		}
	}
	
	public void CloseActivePopUpInstant()
	{
		remActivePopUp();
	}
	
	/// <summary>
	/// Polls every 0.5 s until nothing animates, shows the upgrade popup and records its stack
	/// depth, then polls until the stack is shorter than that depth. With depth 2, it keeps waiting
	/// at counts 2 and 3 and ends at 1.
	/// </summary>
	public IEnumerator ShowUpgradeGUI(UpgradeGUI.eContinueType continueType)
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		if (ShowPopUp(upgradePanel, GUILayerPopUps.popup_upgradeGUI)){
			// Only these two continue types send a pageview.
			switch (continueType){
			case UpgradeGUI.eContinueType.startNewGameMode:
				GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.shop);
				break;
			case UpgradeGUI.eContinueType.continueGameMode:
				GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.ingameShop);
				break;
			}
			popupDepth = activePopups.Count;
			upgradePanel = activePopups[activePopups.Count-1].GetComponent<UpgradeGUI>();
			upgradePanel.Init(continueType);
		}
		// popupDepth stays 0 when the prefab is missing, so the method returns at once instead of
		// waiting.
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Does nothing until an upgrade popup has been shown.
	/// </summary>
	public void UpdateUpgradeGUILabels()
	{
		if (upgradePanel != null){
			upgradePanel.UpdateLabels();
		}
	}
	
	public void ReInitUpgrade()
	{
		if (upgradePanel != null){
			upgradePanel.Refresh();
		}
	}
	
	/// <summary>
	/// Follows the same show-and-wait pattern as ShowUpgradeGUI, with a pause pageview.
	/// </summary>
	public IEnumerator ShowPauseGUI()
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		if (ShowPopUp(pausePanel, GUILayerPopUps.popup_pauseGUI)){
			GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.pause);
			popupDepth = activePopups.Count;
			pausePanel = activePopups[activePopups.Count-1].GetComponent<PauseGUI>();
			pausePanel.Init();
		}
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public IEnumerator ShowIAP_Screen()
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		if (ShowPopUp(iapPanel, GUILayerPopUps.popup_iapGUI)){
			GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.iapScreen);
			popupDepth = activePopups.Count;
			iapPanel = activePopups[activePopups.Count-1].GetComponent<IAP_Screen>();
			iapPanel.Init();
		}
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public void RefreshIAP_Screen()
	{
		if (iapPanel != null){
			iapPanel.ReInit();
		}
	}
	
	/// <summary>
	/// The panel's Init is itself a coroutine and runs to completion before the wait for closing
	/// begins.
	/// </summary>
	public IEnumerator ShowEndGame(GameResult result)
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		if (ShowPopUp(endgamePanel, GUILayerPopUps.popup_endgameGUI)){
			GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.endGame);
			popupDepth = activePopups.Count;
			endgamePanel = activePopups[activePopups.Count-1].GetComponent<EndGameGUI>();
			yield return Gamelogic.Instance.StartCoroutine(endgamePanel.Init(result));
		}
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public void RefreshEndGameGUIChallengeResult(int playerCount)
	{
		if (endgamePanel != null){
			endgamePanel.RefreshChallengeResult(playerCount);
		}
	}
	
	/// <summary>
	/// Waits neither for running animations nor for the popup to close. It pushes the loading popup
	/// and ends after one yield, leaving the popup open.
	/// </summary>
	public IEnumerator ShowIngameLoading()
	{
		int popupDepth = 0;
		if (ShowPopUp(ingameLoadingPanel, GUILayerPopUps.popup_ingameLoadingGUI)){
			popupDepth = activePopups.Count;
			ingameLoadingPanel = activePopups[activePopups.Count-1].GetComponent<IngameLoading>();
			ingameLoadingPanel.Init();
		}
		yield return true;
	}
	
	public IEnumerator ShowMysteryBoxGUI(MysteryBox mBox)
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		if (ShowPopUp(mysteryboxPanel, GUILayerPopUps.popup_mysteryboxGUI)){
			// The pageview path adds "/" followed by the box type's enum name.
			GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.mysterybox, "/"+mBox.Type.ToString()+"");
			popupDepth = activePopups.Count;
			mysteryboxPanel = activePopups[activePopups.Count-1].GetComponent<MysteryBoxGUI>();
			mysteryboxPanel.Init(mBox);
		}
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public IEnumerator ShowTutorialGUI(Tutorial tutorial)
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		if (ShowPopUp(tutorialPanel, GUILayerPopUps.popup_tutorialGUI)){
			GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.tutorial, "/"+tutorial.Type.ToString()+"");
			popupDepth = activePopups.Count;
			tutorialPanel = activePopups[activePopups.Count-1].GetComponent<TutorialGUI>();
			// As in ShowEndGame, the tutorial's Init coroutine finishes before the close wait
			// starts.
			yield return Gamelogic.Instance.StartCoroutine(tutorialPanel.Init(tutorial));
		}
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public IEnumerator ShowResetPopup()
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		if (ShowPopUp(resetPopup, GUILayerPopUps.popup_resetPopupGUI)){
			popupDepth = activePopups.Count;
			resetPopup = activePopups[activePopups.Count-1].GetComponent<ResetPopupGUI>();
			resetPopup.Init();
		}
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public IEnumerator ShowExitPopup()
	{
		// Shows the exit popup only when the stack is empty or an upgrade panel reference is still
		// held. Otherwise the coroutine ends at once.
		if (activePopups.Count == 0 || upgradePanel != null){
			while (IsPlayingAnimation()){
				yield return new WaitForSeconds(0.5f);
			}
			int popupDepth = 0;
			if (ShowPopUp(exitPopup, GUILayerPopUps.popup_ExitGUI)){
				popupDepth = activePopups.Count;
				exitPopup = activePopups[activePopups.Count-1].GetComponent<ExitGUI>();
				exitPopup.Init();
			}
			while (popupDepth != 0 && popupDepth <= activePopups.Count){
				yield return new WaitForSeconds(0.5f);
			}
		}
	}
	
	public IEnumerator ShowDayCounterPopup(int day)
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		if (ShowPopUp(dayCounterPopup, GUILayerPopUps.popup_dayCounterPopupGUI)){
			popupDepth = activePopups.Count;
			dayCounterPopup = activePopups[activePopups.Count-1].GetComponent<DayCounterGUI>();
			dayCounterPopup.Init(day);
		}
		// This wait ends when the stack shrinks below this popup's depth, which DayCounterGUI's
		// own 1.2-second timer causes by removing the top popup.
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public IEnumerator ShowPopupOK(string desc)
	{
		while (IsPlayingAnimation()){
			yield return new WaitForSeconds(0.5f);
		}
		int popupDepth = 0;
		// Shows a message popup with desc; no pageview is sent.
		if (ShowPopUp(popupOK, GUILayerPopUps.popup_popupOK)){
			popupDepth = activePopups.Count;
			popupOK = activePopups[activePopups.Count-1].GetComponent<PopupOK>();
			popupOK.Init(desc);
		}
		while (popupDepth != 0 && popupDepth <= activePopups.Count){
			yield return new WaitForSeconds(0.5f);
		}
	}
}
