// Stands in for EZ GUI's UIRadioBtn.
using UnityEngine;

/// <summary>
/// A radio button; the UIRadioBtns under the same parent transform form its group.
/// </summary>
public class UIRadioBtn : AutoSpriteControlBase, IRadioButton
{
	[SerializeField] bool radioValue;

	/// <summary>
	/// Setting it true turns every sibling off, then this one on.
	/// </summary>
	public bool Value
	{
		get { return radioValue; }
		set
		{
			if (value && transform.parent != null)
			{
				foreach (Transform sibling in transform.parent)
				{
					UIRadioBtn other = sibling.GetComponent<UIRadioBtn>();
					if (other != null && other != this)
						other.radioValue = false;
				}
			}
			radioValue = value;
		}
	}

	string IRadioButton.name
	{
		get { return name; }
		set { name = value; }
	}

	/// <summary>
	/// A tap selects the button before its delegate hears of it.
	/// </summary>
	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (TakesInput && ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			Value = true;
		base.OnInput(ref ptr);
	}
}
