// Appending row list: each AddData makes a row from itemPrefab under table; PaginationAccessnextItems is raised when the list is dragged to its end.
using System.Collections.Generic;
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
	/// False until the first page is shown, and again after ClearItemInfo: the next rows then
	/// replace those shown instead of following them.
	/// </summary>
	[HideInInspector]
	public bool isStartPagination;
	readonly List<GameObject> mBatch = new List<GameObject>();

	public void AddData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		GameObject row = NGUITools.AddChild(table.gameObject, itemPrefab);
		row.SetActive(true);
		mBatch.Add(row);
		AssetParser parser = row.GetComponent<AssetParser>();
		if (parser != null)
			parser.SetData(target, obj1, obj2, obj3);
	}

	/// <summary>
	/// Shows the rows added since the last call: appended as the next page, or, on a fresh start
	/// (isStartPagination false), in place of the earlier rows, scrolled back to the top.
	/// </summary>
	public void StartPagination()
	{
		if (!isStartPagination)
		{
			// Every row, also those hidden while the list's panel is off.
			for (int i = table.transform.childCount - 1; i >= 0; i--)
				if (!mBatch.Contains(table.transform.GetChild(i).gameObject))
					NGUITools.Destroy(table.transform.GetChild(i).gameObject);
			if (draggablePanel != null)
				draggablePanel.ResetPosition();
		}
		mBatch.Clear();
		table.Reposition();
		if (draggablePanel != null)
			draggablePanel.onDragFinished = OnDragFinished;
		isStartPagination = true;
	}

	/// <summary>
	/// Clears the rows it holds; the next rows start afresh.
	/// </summary>
	public void ClearItemInfo()
	{
		for (int i = table.transform.childCount - 1; i >= 0; i--)
			NGUITools.Destroy(table.transform.GetChild(i).gameObject);
		mBatch.Clear();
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
