// Stands in for EZ GUI's AutoSpriteControlBase, the base of the sprite-based controls.
using UnityEngine;

/// <summary>
/// A control: takes input through OnInput and hands it to its input delegate.
/// </summary>
public class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
	[SerializeField] bool m_controlIsEnabled = true;
	object data;
	EZInputDelegate inputDelegate;

	public virtual bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
	}

	public virtual bool IsReleaseEnabled { get { return controlIsEnabled; } }

	public object Data
	{
		get { return data; }
		set { data = value; }
	}

	/// <summary>
	/// True while the control is enabled and its GameObject active in the hierarchy.
	/// </summary>
	protected bool TakesInput { get { return controlIsEnabled && gameObject.active; } }

	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	/// <summary>
	/// A disabled or inactive control ignores the input; otherwise it becomes the target and the delegate is called.
	/// </summary>
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!TakesInput)
			return;
		ptr.targetObj = this;
		if (inputDelegate != null)
			inputDelegate(ref ptr);
	}
}
