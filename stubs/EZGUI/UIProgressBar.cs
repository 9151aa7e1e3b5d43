// Stands in for EZ GUI's UIProgressBar.
using UnityEngine;

/// <summary>
/// A progress bar; keeps its value in 0..1.
/// </summary>
public class UIProgressBar : AutoSpriteControlBase
{
	[SerializeField] float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp(value, 0f, 1f); }
	}
}
