// Opens a titled full-screen web page through WebView.
public static class WebViewController
{
	public static void Init(UnityEngine.GameObject parent, string title, string url)
	{
		JalvabexUtils.Log("[WebViewController] " + title + " : " + url, 300);
		WebView.Init(null);
		WebView.LoadUrl(url);
		WebView.Show();
	}
}
