// Stands in for EZ GUI's UIButton.
using UnityEngine;

/// <summary>
/// A push button with a control state; DISABLED turns its input off.
/// </summary>
public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	[SerializeField] CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;
	bool needTapSound = true;

	/// <summary>
	/// Project modification: whether a tap on this button should sound.
	/// </summary>
	public bool NeedTapSound
	{
		get { return needTapSound; }
		set { needTapSound = value; }
	}

	public override bool controlIsEnabled
	{
		get { return base.controlIsEnabled; }
		set
		{
			if (!value)
				SetControlState(CONTROL_STATE.DISABLED);
			else if (m_ctrlState == CONTROL_STATE.DISABLED)
				SetControlState(CONTROL_STATE.NORMAL);
		}
	}

	public override bool IsReleaseEnabled { get { return m_ctrlState != CONTROL_STATE.DISABLED; } }

	public void SetControlState(CONTROL_STATE state)
	{
		m_ctrlState = state;
		base.controlIsEnabled = state != CONTROL_STATE.DISABLED;
	}
}
