/*
 * Shows a day number in a popup and, 1.2 seconds after it starts, asks the popup layer to remove
 * the topmost popup.
 */
using UnityEngine;
using System.Collections;

public class DayCounterGUI : GUIPopUp {
	public SpriteText lbl_day;
	public SpriteText lbl_number;
	int Day;
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(1.2f);
		GUIPopUpLayer.Instance.CloseActivePopUpInstant();
	}
	
	public void Init(int day)
	{
		Day = day;
		InitLabels();
	}
	
	private void InitLabels()
	{
		lbl_day.Text = "Day";
		lbl_number.Text = ""+Day;
	}
}
