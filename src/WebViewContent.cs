// Page the in-app browser reports to its WebViewDelegate.
public class WebViewContent
{
	public string URL;
}
