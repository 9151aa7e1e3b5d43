/// <summary>
/// Fixed indices, zero to ten, for the pop-up layers, from upgrade screen to exit dialog.
/// </summary>
public enum GUILayerPopUps
{
    popup_upgradeGUI=0,
	popup_pauseGUI=1,
	popup_iapGUI=2,
	popup_endgameGUI=3,
	popup_ingameLoadingGUI=4,
	popup_mysteryboxGUI=5,	
	popup_tutorialGUI=6,	
	popup_resetPopupGUI=7,	
	popup_dayCounterPopupGUI=8,
	popup_popupOK=9,
	popup_ExitGUI=10
}
