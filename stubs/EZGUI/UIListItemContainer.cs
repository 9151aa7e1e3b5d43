// Stands in for EZ GUI's UIListItemContainer.
using UnityEngine;

/// <summary>
/// A scroll-list item that holds other objects as its children.
/// </summary>
public class UIListItemContainer : MonoBehaviour
{
	/// <summary>
	/// Parents go under this container, keeping its local position.
	/// </summary>
	public void MakeChild(GameObject go)
	{
		Vector3 localPos = go.transform.localPosition;
		go.transform.parent = transform;
		go.transform.localPosition = localPos;
	}
}
