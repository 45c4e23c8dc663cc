using UnityEngine;
using GarsaVik.Asset;


namespace GarsaVik.Pagination.Internal
{
	/// <summary>
	/// Instantiate and initialize prefab for added to layout by pagination handler
	/// actual item item to be added to scrollview panel
	/// </summary>
	
	public class PaginationItem : MonoBehaviour
	{
		public AssetParser _ParserHandle;

		public UISprite _BoundsSprite;
		
		[Header("Item Busy State CallBack")]
		public PagingItemStateEvent _BusyCallBack = new PagingItemStateEvent();
		PaginationData mThisData;
		PaginationHandler mHandler;
		bool mIsVisible;
		Vector3 mTempPosition;
		
		public static PaginationItem Init(PaginationHandler handler, MonoBehaviour target, PaginationData data)
		{
			// Each item is a fresh prefab instance under the handler's object, with DataCollection
			// applied right away.
			GameObject prefab = NGUITools.AddChild(handler.gameObject, handler._Prefab);
			PaginationItem item = prefab.GetComponent<PaginationItem>();
			
			item.mHandler = handler;
			item.mThisData = data;
			
			item.SetData(data.DataCollection);
			
			return item;
		}
 
		/// <summary>
		/// A zero InitPos means no position was given, so the table's placement stays.
		/// </summary>
		void Start()
		{
			if(mThisData.InitPos != Vector3.zero)
				transform.localPosition = mThisData.InitPos; 
		}
		
		void Update()
		{
			if(mHandler.IsDraging)
			{
				UpdateVisibility();
			}
		}
		
		void UpdateVisibility()
		{
			// Visibility is reported to the handler only on change, so each edge crossing shifts
			// the window once.
			bool isVisible = mHandler._Panel.IsVisible(_BoundsSprite);
			
			if(mIsVisible != isVisible)
			{
				// The handler gets the state from before this update because Visibility is set
				// afterwards.
				mHandler.OnStateChanged(isVisible, ref mThisData);
				mIsVisible = isVisible;
			}

			mThisData.Visibility(isVisible);
		}

		public void DestroyItem()
		{
			Destroy(gameObject); 
		}

		public void UpdateItem()
		{
			SetData (mThisData.DataCollection);
		}

		private void SetData(params object [] dataCollection)
		{
			// Set Data if available otherwise call for busy 
			if(dataCollection != null && dataCollection.Length > 0)
			{
				switch(dataCollection.Length)
				{
					case 1:
					_ParserHandle.SetData(mThisData.Target,dataCollection[0], null, null);
					break;
					case 2:
					_ParserHandle.SetData(mThisData.Target,dataCollection[0], dataCollection[1], null);
					break;
					case 3:
					_ParserHandle.SetData(mThisData.Target,dataCollection[0], dataCollection[1], dataCollection[2]);
					break;
				}
				
				if(_BusyCallBack.GetPersistentEventCount()>0)
				{
					_BusyCallBack.Invoke (true);
				}
			}
			else 
			{
				//if call back declared then pass busy state to item using callback
				if(_BusyCallBack.GetPersistentEventCount()>0)
				{
					_BusyCallBack.Invoke (false);
				}
			}
		}
	}
	
	/// <summary>
	/// Used to store item data by pagination handler for keeping each pagination items and index
	/// these item are helpful to add,remove and update new data
	/// </summary>
	
	public class PaginationData
	{
		public int ItemIndex;
		public int DataIndex;
		public int Key;
		public int TypeId;
		
		//Visible Instance of item
		public PaginationItem Instance;
		public MonoBehaviour Target;
		public Vector3 InitPos;
		
		PaginationHandler mHandler;
		object [] mDataCollection;
		
		public object[] DataCollection
		{ 
			get {return mDataCollection;}
			// Assigning data to a row that has an instance redraws it at once; rows without one
			// just keep the data.
			set{mDataCollection = value;
				if(IsInit)
				{
					UpdateItem();
				}
			}
		}
		
		protected bool mIsVisible;

		public bool IsVisible{	get{return mIsVisible;}}

		public bool IsInit{ get{return Instance != null;}}

		
		public PaginationData(int itemIndex, int dataIndex, int key,int typeId, object [] objects ,PaginationHandler handler ,MonoBehaviour target)
		{
			ItemIndex = itemIndex;
			DataIndex = dataIndex;
			Key = key;
			TypeId = typeId;
			DataCollection = objects;
			
			mHandler = handler;
			Target = target;
			mIsVisible = false;
		}

		
		/// <summary>
		/// A row that already has an instance is left alone, so repeated calls never make
		/// duplicates.
		/// </summary>
		public void InitGO(Vector3 position=new Vector3())
		{
			if(!IsInit)
			{
				InitPos = position;
				Instance = PaginationItem.Init(mHandler, Target, this);
			}
		}

		public void UpdateItem()
		{
			Instance.UpdateItem();
		}

		public void Visibility(bool isVisible)
		{
			mIsVisible = isVisible;
		}
		
		public void DestroyGO()
		{
			if(IsInit)
			{
				Instance.DestroyItem ();
				mIsVisible = false;
				Instance = null;
			}
		}
	}
}
