/*
 * Extends the NGUI table so each item is placed relative to its neighbour rather than laid out in
 * one pass over a grid. SetPosition moves one item next to another using their row and column
 * difference and their widget bounds, and Reposition chains that from the first child onward.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GarsaVik.Pagination.Internal
{
	/// <summary>
	/// Custom Table for pagination customizations for positioning items
	/// </summary>
	
	public class PaginationTable : UITable
	{
		public UIScrollView _ScrollView;
		public PaginationHandler _PaginationHandler;

		public void SetPosition(int prevIndex, Transform prevItem, int currIndex, Transform currItem)
		{
			Bounds prevBounds = NGUIMath.CalculateRelativeWidgetBounds(prevItem);
			Bounds currBounds = NGUIMath.CalculateRelativeWidgetBounds(currItem);
			
			// Integer division already floors, so with 3 columns, index 7 gives row 2 and column
			// 1.
			int newRow = Mathf.FloorToInt(prevIndex / columns);
			int newCol = prevIndex - newRow * columns;

			int curRow = Mathf.FloorToInt(currIndex / columns);
			int curCol = currIndex - curRow * columns;
			
			int r = newRow - curRow;
			int c = newCol - curCol;
			Vector3 pos = prevItem.localPosition;

			if (
			    _ScrollView.movement == UIScrollView.Movement.Vertical ||
			    _ScrollView.movement == UIScrollView.Movement.Unrestricted ||
			    _ScrollView.movement == UIScrollView.Movement.Custom)
			{
				// A row step moves down in y and a column step moves right in x, each spanning
				// both half-extents plus padding; extents 20 and 30 with padding 4 give a step of
				// 54.
				pos.x += -c * (prevBounds.extents.x + padding.x + currBounds.extents.x);
				pos.y += r * (prevBounds.extents.y + padding.y + currBounds.extents.y);
			}
			else if (_ScrollView.movement == UIScrollView.Movement.Horizontal)
			{
				// Horizontal layouts swap the axes, so rows advance to the right and columns
				// advance downward.
				pos.x += -r * (prevBounds.extents.x + padding.x + currBounds.extents.x);
				pos.y += c * (prevBounds.extents.y + padding.y + currBounds.extents.y);
			}
			
			currItem.localPosition = pos;
		}

		public override void Reposition()
		{
			if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this)) Init();
			mReposition = false;

			Transform myTrans = transform;
			List<Transform> myChildren = GetChildList();
			if (myChildren.Count > 0)
			{
				RepositionActiveItems(myChildren);
			}

			if (keepWithinPanel && mPanel != null)
			{
				mPanel.ConstrainTargetToBounds(myTrans, true);
				
				if(_ScrollView != null)
					_ScrollView.UpdateScrollbars (true);
			}
		}

		protected void RepositionActiveItems(List<Transform> itemColl)
		{
			// Each child is placed after its predecessor, so the first child keeps its own
			// position and anchors the chain.
			for(int i=0;i<itemColl.Count-1;i++)
			{
				SetPosition(i,itemColl[i],i+1,itemColl[i+1]);
			}
		}
	}
}
