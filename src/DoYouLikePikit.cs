// "Do you like the game?" popup: recommend, like on Facebook and write a review, with the links from the settings reply.
using UnityEngine;

public class DoYouLikePikit : MonoBehaviour
{
	public static string reJalvabexUrl;
	public static string fbLikeID;
	public static string writeReview;

	public void OnClickRecommend()
	{
		Open(reJalvabexUrl);
	}

	public void OnClickLikeOnFb()
	{
		Open(fbLikeID);
	}

	public void OnClickWriteReview()
	{
		Open(writeReview);
	}

	static void Open(string url)
	{
		if (!string.IsNullOrEmpty(url)) {
			Application.OpenURL(url);
		}
	}
}
