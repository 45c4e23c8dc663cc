/*
 * Singleton component that downloads images by URL, turns them into sprites and caches them.
 * LoadImage looks up the URL's hash code in a dictionary: a finished entry answers at once, an
 * entry still downloading queues the callback, and a new URL gets a LOADING entry and starts the
 * GetImageFromURL coroutine. That coroutine fills in the texture and sprite, sets LOADED or
 * FAILED, calls every queued callback once and then clears them. The cache and the textures and
 * sprites it holds are destroyed after a scene load and when the component is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ImageLoader : MonoBehaviour
{
	public delegate void ImageLoadedDelegate(Sprite sprite);
	
	public sealed class ImageInfo
	{
		string url=null;
		public string Url
		{
			get{return url;}
			set{url =value;}
		}
		Sprite image=null;
		public Sprite Image
		{
			get{return image;}
			set{image =value;}
		}

		Texture2D texture2D = null;
		public Texture2D Txture2D
		{
			get{return texture2D;}
			set{texture2D =value;}
		}
		ImageLoadStatus status=ImageLoadStatus.LOADING;
		public ImageLoadStatus Status
		{
			get{return status;}
			set{status =value;}
		}
		/// <summary>
		/// Multicast delegate: callers that arrive while the download runs are appended with +=,
		/// and all of them are called together when it ends.
		/// </summary>
		ImageLoadedDelegate imageLoadedCallback;
		public ImageLoadedDelegate ImageLoadedCallback
		{
			get{return imageLoadedCallback;}
			set{imageLoadedCallback =value;}
		}
	}
	
	public enum ImageLoadStatus
	{
		LOADING=0,
		LOADED=1,
		FAILED=2,
	}
	
	/// <summary>
	/// Keyed by imageUrl.GetHashCode(), so lookups compare hash codes, not URL strings.
	/// </summary>
	Dictionary<int, ImageInfo> imageCacheList;
	
	static ImageLoader  instance;
	
	private static  object obj = new object();

	/// <summary>
	/// The GameObject is marked DontDestroyOnLoad, so the loader outlives scene changes even though
	/// its cache does not.
	/// </summary>
	public static ImageLoader GetInstance
	{
		get
		{
            lock (obj)
            {
                if (instance == null)
                {
                    instance = (new GameObject("ImageLoader")).AddComponent<ImageLoader>();
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
			return instance;
		}
	}
	
	private void Init()
	{
		if(this.imageCacheList == null)
		{
			this.imageCacheList = new Dictionary<int, ImageInfo>();
		}
	}
	
	/// <summary>
	/// Raises the level was loaded event.
	/// </summary>
	/// <param name="level">Level.</param>
	private void OnLevelWasLoaded(int level)
	{
		this.ClearImageCache();
	}
	
	/// <summary>
	/// Gets the image cache list.
	/// </summary>
	/// <returns>The image cache list.</returns>
	private Dictionary<int, ImageInfo> GetImageCacheList()
	{
		if(this.imageCacheList == null)
		{
			this.imageCacheList = new Dictionary<int, ImageInfo>();
		}
		return this.imageCacheList;
	}
	
	/// <summary>
	/// Loads the image.
	/// </summary>
	/// <param name="imageUrl">Image URL.</param>
	/// <param name="imageLoadedCb">Image loaded cb.</param>
	public void LoadImage(string imageUrl, ImageLoadedDelegate imageLoadedCb)
	{
		// A null or empty URL is ignored and its callback is never called.
		if(imageUrl != null && imageUrl.Length > 0)
		{
			int hc = imageUrl.GetHashCode();
			ImageInfo iInfo = null;
			 
			if(imageCacheList != null && imageCacheList.Count > 0 && imageCacheList.TryGetValue(hc, out iInfo))
			{
				switch (iInfo.Status)
				{
					case ImageLoadStatus.LOADING:
					{
						// For example, three LoadImage calls for one URL before it finishes give
						// one download and three callbacks when it ends.
						iInfo.ImageLoadedCallback += imageLoadedCb;
						break; 
					}
					case ImageLoadStatus.LOADED:
					{
						// Finished entries answer synchronously, before LoadImage returns; FAILED
						// entries stay cached, so later requests get null without a retry until
						// the cache is cleared.
						imageLoadedCb(iInfo.Image);
						break; 
					}
					case ImageLoadStatus.FAILED:
					{
						imageLoadedCb(null);
						break; 
					}
				}
			}
			else
			{
				iInfo = new ImageInfo();
				
				iInfo.Url = imageUrl;
				
				iInfo.Status = ImageLoadStatus.LOADING;
				
				if (iInfo.ImageLoadedCallback == null)
				{
					
					iInfo.ImageLoadedCallback = imageLoadedCb;
				}
				else
				{
					iInfo.ImageLoadedCallback -= imageLoadedCb;
					iInfo.ImageLoadedCallback += imageLoadedCb;
				}
				
				// The entry is added before the coroutine starts because GetImageFromURL does
				// nothing when the cache is empty.
				GetImageCacheList().Add(hc, iInfo);
				StartCoroutine("GetImageFromURL", imageUrl);
			}
		}
	}
	
	/// <summary>
	/// Clears the image cache.
	/// </summary>
	private void ClearImageCache()
	{
		if(imageCacheList != null && imageCacheList.Count > 0)
		{
			// The keys are copied first because removing from a Dictionary while enumerating it
			// throws.
			List<int> keyList = new List<int>(imageCacheList.Keys);
			foreach (var key in keyList)
			{
				ImageInfo iInfo = new ImageInfo();
				if(imageCacheList.TryGetValue(key, out iInfo))
				{
					if(iInfo.Txture2D != null)
						DestroyImmediate(iInfo.Txture2D);
					
					// Sprites already handed to callbacks are destroyed as well, so callers cannot
					// keep using them after a clear.
					if(iInfo.Image != null)
						DestroyImmediate(iInfo.Image);
					
				}
				imageCacheList.Remove(key);
			}
		}
	}
	
	/// <summary>
	/// Gets the image from UR.
	/// </summary>
	/// <returns>The image from UR.</returns>
	/// <param name="url">URL.</param>
	public IEnumerator GetImageFromURL(string url)
	{
		if(imageCacheList != null && imageCacheList.Count > 0)
		{
			WWW www = new WWW(url);
			
			// Captured before yielding so that, after the download, the code can tell whether its
			// own entry is still the cached one.
			ImageInfo requestedInfo = null;
			imageCacheList.TryGetValue(url.GetHashCode(), out requestedInfo);
			
			yield return www;
			
			ImageInfo iInfo = null;
			
			int hc = url.GetHashCode();
			
			// The entry may have been removed or replaced by a scene load while the download was in flight;
			// then the result is dropped.
			if(imageCacheList.TryGetValue(hc, out iInfo) && iInfo == requestedInfo)
			{
				if (www.error == null)
				{
					iInfo.Status = ImageLoadStatus.LOADED;
					// The 2x2 size is only a start; LoadImageIntoTexture resizes the texture to
					// the downloaded image.
					iInfo.Txture2D = new Texture2D(2, 2);
					www.LoadImageIntoTexture(iInfo.Txture2D);
					iInfo.Txture2D.Compress(true);
					// The rect spans the whole texture, e.g. Rect(0,0,256,128) for a 256x128
					// image, with the pivot at the bottom-left corner.
					iInfo.Image = Sprite.Create(iInfo.Txture2D, new Rect(0,0, iInfo.Txture2D.width, iInfo.Txture2D.height), new Vector2(0, 0));
					iInfo.ImageLoadedCallback(iInfo.Image);
				}
				else
				{
					iInfo.Status = ImageLoadStatus.FAILED;
					iInfo.ImageLoadedCallback(null);
				}
				// Cleared so the callbacks are not called again and are no longer referenced.
				iInfo.ImageLoadedCallback = null;
			}
			www.Dispose();
		}
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		this.ClearImageCache();
	}
}
