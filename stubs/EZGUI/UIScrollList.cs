// Stands in for EZ GUI's UIScrollList.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list: keeps its items in order and a scroll position in 0..1. Scrolling is instant.
/// </summary>
public class UIScrollList : MonoBehaviour
{
	public Vector2 viewableArea;

	List<UIListItemContainer> items = new List<UIListItemContainer>();
	float scrollPosition;

	public float ScrollPosition { get { return scrollPosition; } }

	/// <summary>
	/// Appends the item and parents it under the list, keeping its local position.
	/// </summary>
	public void AddItem(UIListItemContainer item)
	{
		if (item == null)
		{
			Debug.LogWarning("UIScrollList.AddItem: no item");
			return;
		}
		Vector3 localPos = item.transform.localPosition;
		item.transform.parent = transform;
		item.transform.localPosition = localPos;
		items.Add(item);
	}

	/// <summary>
	/// Empties the list; with destroy, the items' GameObjects are destroyed too.
	/// </summary>
	public void ClearList(bool destroy)
	{
		if (destroy)
		{
			foreach (UIListItemContainer item in items)
				if (item != null)
					Destroy(item.gameObject);
		}
		items.Clear();
	}

	public void ScrollToItem(int index, float scrollTime)
	{
		if (items.Count <= 1)
		{
			scrollPosition = 0f;
			return;
		}
		index = System.Math.Clamp(index, 0, items.Count - 1);
		scrollPosition = (float)index / (items.Count - 1);
	}

	public void ScrollListTo(float pos)
	{
		scrollPosition = Mathf.Clamp(pos, 0f, 1f);
	}
}
