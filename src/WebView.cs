// A plain stand-in for the native in-app browser: it shows nothing and writes the URL it is asked to load to standard output.
using System;

public static class WebView
{
	static WebViewDelegate mListener;

	public static void Init(WebViewDelegate listener)
	{
		mListener = listener;
	}

	public static void LoadUrl(string url)
	{
		Console.WriteLine("WebView: " + url);
	}

	public static void SetMargin(int left, int top, int right, int bottom)
	{
	}

	public static void Show()
	{
	}

	public static void Hide()
	{
	}

	public static void DeInit()
	{
		mListener = null;
	}
}
