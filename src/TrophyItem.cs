using UnityEngine;
using GarsaVik.Asset;

public class TrophyItem : AssetParser
{

	public CustomLabel _TrophyName;
	public CustomLabel _TrophyDiscriotion;
	public LazySprite _LazySprite;
	UserProfile mParent;
	GarsaVik.UserProfileInfo.TrophyUrl mTrophyData;
		
	/// <summary>
	/// obj2 must be a boxed bool, since the cast below fails on null. A null obj1 leaves any
	/// earlier trophy in place. Without trophy data, only the name is set, to the localized locked
	/// text. Thumbnail mode loads the thumbnail, and otherwise the enlarged image and description
	/// are shown.
	/// </summary>
	public override void SetData (MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		mParent = target as UserProfile;
		if(obj1 != null)
		{
			mTrophyData = obj1 as GarsaVik.UserProfileInfo.TrophyUrl;
		}
		bool IsThumb = (bool) obj2;
		if(mTrophyData != null)
		{
			FillCustomLabel(_TrophyName , mTrophyData.Title);
			if(!IsThumb)
			{
				FillLazzySprite(_LazySprite , mTrophyData.EnlargeUrl);
				if(_TrophyDiscriotion.CustomLabelItem != null)
				{
					FillCustomLabel(_TrophyDiscriotion , mTrophyData.Description);
				}
			}
			else
			{
				FillLazzySprite(_LazySprite , mTrophyData.ThumbnailUrl);
			}
		}
		else
		{
			FillCustomLabel(_TrophyName , Localization.Get("LOCKED_TROPHY"));
		}
	
	}
	public override void DeInit ()
	{
	}

	public override void Reset ()
	{
	}
	
	public override void FillLazzySprite (LazySprite component, string url)
	{
		if(component == null )
		{
			return;
		}
		if(component.LoadingAnim != null)
		{
			component.LoadingAnim.SetActive(true);
		}
		// ImageLoaderCb receives the loaded sprite and applies it to the _LazySprite field.
		ImageLoader.GetInstance.LoadImage(url, ImageLoaderCb );	
	}
	
	void ImageLoaderCb(Sprite sprite)
	{
		if(_LazySprite == null )
		{
			return;
		}
		// Setting the sprite and then hiding the loading animation pairs with its activation in
		// FillLazzySprite.
		_LazySprite.SpriteItem.sprite2D = sprite;
		if(_LazySprite.LoadingAnim != null)
		{
			_LazySprite.LoadingAnim.SetActive(false);
		}
	}
	
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}
	
	public void OnClickTrophy()
	{
		// This needs mParent from an earlier SetData call with a UserProfile target. Passing false
		// makes the new copy show the enlarged view.
		GameObject tTrophyItemLarge = NGUITools.AddChild(mParent.gameObject, mParent._TrophyItem_Large);
		tTrophyItemLarge.GetComponent<AssetParser>().SetData(mParent , mTrophyData , false);
	}
}
