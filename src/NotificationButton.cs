using UnityEngine;

/// <summary>
/// Count badge placed on a button (the more-games badge of the main menu). It hides itself while
/// there is nothing to count.
/// </summary>
public class NotificationButton : MonoBehaviour {
	public SpriteText lbl_count;

	/// <summary>
	/// Shows the count on the badge; a count of 0 or less hides the badge.
	/// </summary>
	public void SetNotification(int count)
	{
		lbl_count.Text = Smile.FONT_COLOR_WHITE + count;
		gameObject.SetActive(count > 0);
	}
}
