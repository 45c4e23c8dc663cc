/*
 * Runs a recycled scrolling list: mItemCollection holds one row per data slot plus any inserted
 * extra rows, but only rows inside the PaginationIndexer window get a prefab instance. Init must
 * run first. UpdateItems then grows the window by one instance per call, and during a drag
 * OnStateChanged slides it, destroying an instance at one end and creating one at the other. When
 * the drag stops, RefreshItems destroys instances outside the window and raises
 * _RequestDataTrigger with the range of live rows still lacking data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GarsaVik.Pagination.Internal;
using System;

namespace GarsaVik.Pagination
{
	/// <summary>
	/// Pagination handler to give a complete functionality like pagination/scrollview feature.. with variable size element support
	/// this fulfil flexibility and memory optimizations 
	/// </summary>
	
	public class PaginationHandler : MonoBehaviour
	{
		#region Custom Data Members

		public enum ListPosition
		{
			Top,
			Bottom
		};

		public GameObject _Prefab;
		public PaginationTable _Table;
		public UIPanel _Panel;
		public UIScrollView _ScrollView;
		public int _MaxItemsPerPage;
		public int _MaxVisibleItemsPesPage;
		public int _DefaultTypeId;

		public UILabel _CurrentIndex;
		public UILabel _TotalIndex;
		public GameObject _BusySprite;
		
		[Header("PagingRequestTrigger")]
		public PaginationEvent _RequestDataTrigger = new PaginationEvent();
		
		PageData mPageData;
		
		[HideInInspector]
		public bool IsIniated
		{
			get{ return mItemCollection != null;}
		}
		
		/// <summary>
		/// Reading this property has side effects. While momentum exceeds 0.0001 it marks a refresh
		/// as pending, and the first read after momentum drops starts RefreshItems, which clears
		/// the flag at once. Items poll this every frame, so this is what requests data after a
		/// scroll.
		/// </summary>
		public bool IsDraging
		{
			get
			{
				bool drag = _ScrollView.currentMomentum.magnitude * 1000.0f > 0.10f;
				if(drag)
					doRefresh = true;
				else if(doRefresh)
					StartCoroutine ("RefreshItems");
				
				return drag;
			}
		}
		
		int mVisibleBottomIndex = int.MinValue;
		int mVisibleTopIndex = int.MaxValue;
		
		Vector3 _Offset;
		
		private bool doRefresh;
		
		/// <summary>
		/// Rows in display order, keyed by the caller's key or -1. RefreshIndexes keeps each row's
		/// ItemIndex equal to its position in this list.
		/// </summary>
		List<KeyValuePair<int, PaginationData>> mItemCollection;
		PaginationIndexer mActiveItems;
		int mTotalItems;
		
		//Parent of loaded item
		MonoBehaviour mTarget;
		#endregion

		#region Public Member Methods

		/// <summary>
		/// Destroys the instances of any earlier list, then builds empty rows and an empty window
		/// capped at _MaxItemsPerPage. No instance exists until UpdateItems runs.
		/// </summary>
		public void Init(MonoBehaviour target, PageData data)
		{
			ClearAll();
			
			mTarget = target;
			mItemCollection = new List<KeyValuePair<int, PaginationData>>();
			mActiveItems = new PaginationIndexer( _MaxItemsPerPage);

			mPageData = data;
			mTotalItems = data.TotalItems;
			
			//Init pagination
			InitDataContainer(data.TotalItems);
		}
		
		/// <summary>
		/// A typeId of -1 means _DefaultTypeId, so by default an extra row that shares the data
		/// index is not matched. Setting DataCollection refreshes a live instance, and UpdateItems
		/// may then add one more instance at the window's bottom.
		/// </summary>
		public void SetDataAt(int index,int typeId= -1, params object [] data)
		{
			if(index < mItemCollection.Count && data !=null)
			{
				mItemCollection.Find(x => (x.Value.DataIndex == index && x.Value.TypeId== (typeId == -1 ? _DefaultTypeId : typeId)))
					.Value.DataCollection = data;
					UpdateItems ();
			}
		}
		
		public void SetData(int key, object[] data, int typeId= -1)
		{
			if(data !=null)
			{
				mItemCollection.Find(x=>((x.Key == key)&&( x.Value.TypeId == (typeId == -1 ? _DefaultTypeId : typeId))))
					.Value.DataCollection = data;
					UpdateItems ();
			}
		}
		
		/// <summary>
		/// Counts only rows of the given type against data.TotalItems. Growing appends empty
		/// default rows. Shrinking keeps default rows at positions below the new total but empties
		/// them so their data is requested again; every other row, including inserted ones, is
		/// destroyed and removed, and i-- keeps the next row from being skipped. The window is then
		/// clamped into the shorter list, and RefreshItems requests data again.
		/// </summary>
		public void UpdatePageData(PageData data, int typeId = -1)
		{
			mTotalItems = data.TotalItems;
			int curCount = mItemCollection.FindAll(x=> x.Value.TypeId == (typeId == -1 ? _DefaultTypeId : typeId)).Count;
			if(curCount == data.TotalItems)
				return;
			
			//Fill data container to fill up new data
			if(curCount < data.TotalItems)
			{
				//Insert
				for(int i = curCount;i<data.TotalItems;i++)
				{
					//Create data 
					mItemCollection.Add(new KeyValuePair<int, PaginationData>( -1, 
					                                                          new PaginationData(mItemCollection.Count, i, -1, _DefaultTypeId, null,this, mTarget)));
				}
			}
			else 
			{
				//Remove
				for(int i = 0; i < mItemCollection.Count;i++)
				{
					if(i < data.TotalItems)
					{
						if(mItemCollection[i].Value.TypeId == _DefaultTypeId)
						{ 
							mItemCollection[i].Value.DataCollection = null;
							mItemCollection[i].Value.Key = -1;
							continue;
						}
					}
					
					//Destroy
					mItemCollection[i].Value.DestroyGO();
					mItemCollection.RemoveAt(i);
					i--;

				}
				RefreshIndexes();
				// Example: with 10 rows left, a window of 8 to 14 becomes 8 to 9. An empty list
				// gives BottomIndex -1 and TopIndex 0.
				if(mActiveItems.BottomIndex >= mItemCollection.Count)
					mActiveItems.BottomIndex = mItemCollection.Count - 1;
				mActiveItems.TopIndex = Math.Min(mActiveItems.TopIndex, Math.Max(0, mActiveItems.BottomIndex));
				StartCoroutine("RefreshItems");		
			}
			
			//Paging
			mPageData = data;
			
		}

		/// <summary>
		/// Places an extra row after the first row whose DataIndex equals itemIndex. The default
		/// type is refused because SetDataAt and UpdatePageData treat default rows as data slots.
		/// An instance is made only if the new position is inside the window. Returns false when
		/// the type is refused or no row matches.
		/// </summary>
		public bool InsertNextToItem(int itemIndex,int typeId,int dataIndex = 0, int key = -1, params object [] datas)
		{
			if(typeId == _DefaultTypeId)
			{
				JalvabexUtils.Log("Invalid typeid or default typeid passed for inserting variable data item in pagination",100);
				return false;
			}
			
			int itmIndex = mItemCollection.FindIndex (x => x.Value.DataIndex == itemIndex);

			if(itmIndex>=0)
			{
				mItemCollection.Insert (itmIndex+1, new KeyValuePair<int, PaginationData>(key,
				                                                                      new PaginationData(itmIndex+1, dataIndex, key, typeId, datas,this, mTarget)));
				
				if(mActiveItems.IsItemActive(itmIndex + 1 ))
				{
					mItemCollection[itmIndex+1].Value.InitGO();
					_Table.Reposition ();
				}
				
				RefreshIndexes();
				UpdateItems();
			}
			else
			{
				return false;
			}
			return true;
		}

		public bool InsertBeforeItem(int itemIndex, int typeId, int dataIndex=0, int key =-1, params object[] datas)
		{
			if(typeId == _DefaultTypeId)
			{
				JalvabexUtils.Log("Invalid typeid or default typeid passed for inserting variable data item in pagination",100);
				return false;
			}
			
			int itmIndex = mItemCollection.FindIndex (x => x.Value.DataIndex == itemIndex);
			
			if(itmIndex>=0)
			{
				mItemCollection.Insert (itmIndex, new KeyValuePair<int, PaginationData>(key,
				                                                                          new PaginationData(itmIndex, dataIndex, key, typeId, datas,this, mTarget)));
				
				if(mActiveItems.IsItemActive(itmIndex))
				{
					mItemCollection[itmIndex].Value.InitGO();
					_Table.Reposition ();
				}
				RefreshIndexes();				
				UpdateItems();
			}
			else
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Matches the first row with this key; ItemIndex values of later rows are renumbered.
		/// </summary>
		public void RemoveItem(int key)
		{
			int index = mItemCollection.FindIndex (x=>x.Key == key);
			if(index < 0)
				return;
			mItemCollection [index].Value.DestroyGO (); //remove visual item
			mItemCollection.RemoveAt (index);//remove data item
			RefreshIndexes();
			// Shifts the window so it still covers the same rows: a removal above the window moves
			// both ends, a removal inside it moves only the bottom. Example: with a window of 5 to
			// 12, removing position 3 gives 4 to 11, and removing position 7 gives 5 to 11.
			if(index < mActiveItems.TopIndex)
				mActiveItems.TopIndex--;
			if(index <= mActiveItems.BottomIndex)
				mActiveItems.BottomIndex--;
			_Table.Reposition ();//reposition
		}

		public List<Transform> GetActiveTransforms()
		{
			if(mItemCollection == null) 
				return new List<Transform>();
			
			List<Transform> lstTransforms = new List<Transform>();
			
			foreach(var item in mItemCollection.FindAll (x=>{
				                   bool val = true;
				                return x.Value.IsInit == val; }))
			{
				lstTransforms.Add (item.Value.Instance.transform);
			}
			
			return lstTransforms;
		}
		
		public void SetBusy(bool isBusy)
		{
			if(_BusySprite!=null)
				_BusySprite.SetActive (isBusy);
		}
		#endregion
		#region Private Member Methods

		private void InitDataContainer(int index)
		{
			mItemCollection = new List<KeyValuePair<int, PaginationData>>();
			for(int i=0;i<index;i++)
			{
				mItemCollection.Add(new KeyValuePair<int, PaginationData>(-1, 
				                                                          new PaginationData(i,i, -1, _DefaultTypeId, null,this, mTarget)));
			}
		}
		
		/// <summary>
		/// Stops once the window reaches its cap. Otherwise, when a row exists past BottomIndex, it
		/// advances the window by one row and creates that row's instance.
		/// </summary>
		private void UpdateItems()
		{
			//If indexers are filled then dont try to refil it again..
			if(mActiveItems.Count >= mActiveItems.TotalItems)return;
			
			//Add 
			if(mItemCollection.Count > mActiveItems.BottomIndex + 1)
			{
				mActiveItems ++;		
				var item = mItemCollection[mActiveItems.BottomIndex];
				item.Value.InitGO();
			}
			
			// Skipped while the window spans a single row, so the first instance keeps its place;
			// each later instance is set just after its predecessor.
			if(mActiveItems.Count > 0)
			{
				_Table.SetPosition(mActiveItems.BottomIndex-1, 
				                   mItemCollection[mActiveItems.BottomIndex-1].Value.Instance.transform,
				                   mActiveItems.BottomIndex, 
				                   mItemCollection[mActiveItems.BottomIndex].Value.Instance.transform);
			}
		}

		/// <summary>
		/// Must follow every insert or removal, because IsItemActive and OnStateChanged compare
		/// ItemIndex with the window bounds.
		/// </summary>
		private void RefreshIndexes()
		{
			for(int i=0;i<mItemCollection.Count;i++)
				mItemCollection[i].Value.ItemIndex = i;
		}
		
		/// <summary>
		/// Runs to the end on its first step, since the only yield comes last. mNextReqData is the
		/// same object as mPageData, so Reset and the widening below change the stored page data.
		/// </summary>
		IEnumerator RefreshItems()
		{
			var mNextReqData = mPageData;
			
			// this is required to init always proper visible items indexes
			mNextReqData.Reset();
			
			foreach(var item in  mItemCollection.FindAll (x=>{
				bool val = true;
				return x.Value.IsInit == val; }))
			{
				// Instances that left the window during the drag are destroyed only here.
				if(!mActiveItems.IsItemActive(item.Value.ItemIndex))
				{
					item.Value.DestroyGO();
					continue;
				}
				
				// Only live rows without data widen the range. Empty rows with data indexes 12, 15
				// and 14 give FromIndex 12 and ToIndex 15.
				if(item.Value.DataCollection == null)
				{
					if(item.Value.DataIndex > mNextReqData.ToIndex)
					{
						mNextReqData.ToIndex = item.Value.DataIndex;
					}
					
					if(item.Value.DataIndex < mNextReqData.FromIndex)
					{
						mNextReqData.FromIndex = item.Value.DataIndex;
					}
				}
			}
			
			// If every live row has data, the reset range, with FromIndex above ToIndex, is still
			// sent.
			if( mNextReqData != null)
			{
				//Send Req
				SendReq(mNextReqData);
				mNextReqData = null;
			}
			
			doRefresh = false;
			yield return 0;
		}

		/// <summary>
		/// Called by an item whose visibility flipped, before the item stores its new state, so
		/// !IsVisible together with isActive means it has just come into view. Rows at the first
		/// and last list positions are ignored.
		/// </summary>
		public void OnStateChanged(bool isActive, ref PaginationData data)
		{
			//call back to UI to update indicator
			if(data.ItemIndex<=0 || data.ItemIndex>= mItemCollection.Count -1)
			            return;
			
			// The label shows the largest data index seen entering view. When one bound moves, the
			// other steps by one in the same direction once it has left its sentinel.
			if(IsDraging && _TotalIndex!=null && _CurrentIndex!= null)
			{
				if(data.TypeId == _DefaultTypeId && !data.IsVisible)
				{
					if(isActive)
					{
						if(data.DataIndex > mVisibleBottomIndex)
						{
							mVisibleBottomIndex = data.DataIndex;
							
							// this is required while going downwards
							if(mVisibleTopIndex < Int32.MaxValue)
								mVisibleTopIndex++;
						}
						
						if(data.DataIndex < mVisibleTopIndex)
						{
							mVisibleTopIndex = data.DataIndex;
							
							// these is required while going upwards
							if(mVisibleBottomIndex > Int32.MinValue)
							mVisibleBottomIndex --;
						}
						
						_TotalIndex.text = mTotalItems.ToString();
						_CurrentIndex.text = mVisibleBottomIndex.ToString();
					}
				}
			}
			
			//Do indexing
			// Top item to Down  Reinit
			if(data.ItemIndex == mActiveItems.TopIndex)
			{
				if(!data.IsVisible)
				{
					if(isActive)
					{
						InitGO(ListPosition.Top);
					}
				}
			}			// Bottom Item to Up Reinit
			else if(data.ItemIndex == mActiveItems.BottomIndex)
			{
				if(!data.IsVisible)
				{
					if(isActive)
					{
						InitGO(ListPosition.Bottom);
					}
				}
			}
		} 

		/// <summary>
		/// Slides the window by one row. Top destroys the bottom instance, steps the window up and
		/// creates the new top row just above the old top; Bottom does the reverse. With a cap of
		/// 10, a window of 20 to 30 becomes 19 to 29 or 21 to 31.
		/// </summary>
		private void InitGO(ListPosition pos)
		{
			Vector3 offset = new Vector3();
			switch(pos)
			{
				case ListPosition.Top :
				mItemCollection[mActiveItems.BottomIndex].Value.DestroyGO();
				mActiveItems--;
				mItemCollection[mActiveItems.TopIndex].Value.InitGO(offset);
				_Table.SetPosition(mActiveItems.TopIndex+1, 
				                   mItemCollection[mActiveItems.TopIndex+1].Value.Instance.transform,
				                   mActiveItems.TopIndex, 
				                   mItemCollection[mActiveItems.TopIndex].Value.Instance.transform);
				break;

				case ListPosition.Bottom :
				mItemCollection[mActiveItems.TopIndex].Value.DestroyGO();
				mActiveItems++;
				mItemCollection[mActiveItems.BottomIndex].Value.InitGO(offset);
				
				_Table.SetPosition(mActiveItems.BottomIndex-1, 
				                   mItemCollection[mActiveItems.BottomIndex-1].Value.Instance.transform,
				                   mActiveItems.BottomIndex, 
				                   mItemCollection[mActiveItems.BottomIndex].Value.Instance.transform);
				break;
			}
		}

		/// <summary>
		/// GetPersistentEventCount counts only listeners set in the inspector, so listeners added
		/// only from code never receive the request.
		/// </summary>
		private void SendReq(PageData data)
		{
			if(data != null && _RequestDataTrigger.GetPersistentEventCount() > 0)
			{
				_RequestDataTrigger.Invoke (data);
			}
		}

		/// <summary>
		/// Destroys every live instance but keeps the row list; Init replaces the list right after.
		/// </summary>
		private void ClearAll()
		{
			if(mItemCollection!=null)
				for(int i=0;i<mItemCollection.Count;i++)
				{
					mItemCollection[i].Value.DestroyGO();
				}
			mActiveItems = null;
		}
		#endregion



	}


	/// <summary>
	/// Maintain number of active items in pagination
	/// Better to maintain item containers instead of indices to handle collections
	/// </summary>
	public class PaginationIndexer
	{
		public int TopIndex;
		public int BottomIndex;
		public int TotalItems;
		
		public PaginationIndexer(int maxItems)
		{
			TopIndex = 0;
			BottomIndex = -1;
			TotalItems = maxItems;
		}
		
		public int Count
		{
			get { return (BottomIndex - TopIndex)<0 ? 0 : (BottomIndex - TopIndex);}
		}
		
		public IEnumerable<int> GetIndexes()
		{
			int index =0;
			for(int i=TopIndex;i<BottomIndex;i++)
			{
				yield return index ++;
			}
		}

		
		public bool IsItemActive(int index)
		{
			bool val = index >= TopIndex && index <= BottomIndex;
			return val;
		}
		
		/// <summary>
		/// Advances the bottom, and also the top once the span reaches TotalItems, so a full window
		/// keeps its size; the -- operator mirrors this. Both operators change and return the same
		/// instance.
		/// </summary>
		public static PaginationIndexer operator ++ (PaginationIndexer item)
		{
			if(item.BottomIndex - item.TopIndex >= item.TotalItems)
				item.TopIndex ++;
			
			item.BottomIndex ++;
			return item;
		}
		
		public static PaginationIndexer operator -- (PaginationIndexer item)
		{
			if(item.BottomIndex - item.TopIndex >= item.TotalItems)
				item.TopIndex --;
			
			item.BottomIndex --;
			return item;
		}
	}

}

/// <summary>
/// Client data to be sent by pagination framework
/// it contains from and to index of the current window pagination
/// </summary>

public class PageData
{
	public int TotalItems;
	public int FromIndex = int.MaxValue;
	public int ToIndex = int.MinValue;
	
	public PageData(){ FromIndex = ToIndex = 0; }
	/// <summary>
	/// Reads the keys tot, fi and ti. For null or empty text, or when tot is absent, TotalItems
	/// stays 0 and the range keeps its sentinel values.
	/// </summary>
	public PageData(string data)
	{
		if(!string.IsNullOrEmpty(data))
		{
			SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(data);
			
			if(node["tot"] != null )
			{
				TotalItems = node["tot"].AsInt;
				FromIndex = node["fi"].AsInt;
				ToIndex = node["ti"].AsInt;
			}
		}
	}
	
	public void Reset()
	{
		FromIndex = int.MaxValue;
		ToIndex = int.MinValue;
	}
}
