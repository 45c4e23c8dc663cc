// Appending row list: each AddData makes a row from itemPrefab under table; PaginationAccessnextItems is raised when the list is dragged to its end.
using UnityEngine;
using GarsaVik.Asset;

public class PaginationManager : MonoBehaviour
{
	public delegate void AccessnextItems();
	public event AccessnextItems PaginationAccessnextItems;

	public UITable table;
	public UIScrollView draggablePanel;
	/// <summary>
	/// The row template; its AssetParser gets the AddData arguments.
	/// </summary>
	public GameObject itemPrefab;
	[HideInInspector]
	public Paging pageInfo;
	/// <summary>
	/// False until the first page is shown; StartPagination then scrolls back to the top.
	/// </summary>
	[HideInInspector]
	public bool isStartPagination;

	public void AddData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		GameObject row = NGUITools.AddChild(table.gameObject, itemPrefab);
		row.SetActive(true);
		AssetParser parser = row.GetComponent<AssetParser>();
		if (parser != null)
			parser.SetData(target, obj1, obj2, obj3);
	}

	public void StartPagination()
	{
		table.Reposition();
		if (draggablePanel != null)
		{
			if (!isStartPagination)
				draggablePanel.ResetPosition();
			draggablePanel.onDragFinished = OnDragFinished;
		}
		isStartPagination = true;
	}

	public void ClearItemInfo()
	{
		foreach (Transform row in table.GetChildList())
			NGUITools.Destroy(row.gameObject);
		isStartPagination = false;
	}

	/// <summary>
	/// The scroll view's drag-finished callback: raises PaginationAccessnextItems when the bottom
	/// of the rows is inside the panel's clip area (always so when the rows fit the panel).
	/// </summary>
	public void OnDragFinished()
	{
		Bounds rows = draggablePanel.bounds;
		Vector4 clip = draggablePanel.panel.finalClipRegion;
		if (rows.min.y >= clip.y - clip.w * 0.5f - 1f && PaginationAccessnextItems != null)
			PaginationAccessnextItems();
	}
}
