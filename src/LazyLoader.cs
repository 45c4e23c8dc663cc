// Loads the image at the URL given to SetData into the UI2DSprite on this object, showing _LoadingAnim meanwhile.
using UnityEngine;
using GarsaVik.Asset;

public class LazyLoader : AssetParser
{
	public GameObject _LoadingAnim;
	string mUrl;

	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		string url = obj1 as string;
		if (string.IsNullOrEmpty(url))
			return;
		mUrl = url;
		if (_LoadingAnim != null)
			_LoadingAnim.SetActive(true);
		ImageLoader.GetInstance.LoadImage(url, delegate(Sprite sprite) { OnImageLoaded(url, sprite); });
	}

	void OnImageLoaded(string url, Sprite sprite)
	{
		// The row may have been destroyed, or given another URL, while the image was loading.
		if (!this || url != mUrl)
			return;
		if (_LoadingAnim != null)
			_LoadingAnim.SetActive(false);
		UI2DSprite image = GetComponent<UI2DSprite>();
		if (sprite != null && image != null)
			image.sprite2D = sprite;
	}

	public override void DeInit()
	{
	}

	public override void Reset()
	{
	}
}
