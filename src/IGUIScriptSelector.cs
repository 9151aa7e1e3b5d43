using UnityEngine;

// This is the interface to implement when creating a custom script
// selection UI
public interface IGUIScriptSelector
{
	/// <summary>
	/// Returns the chosen script, and may update the method name through ref.
	/// </summary>
	MonoBehaviour DrawScriptSelection( MonoBehaviour script, ref string method );
}
