/*
 * Shows legal pages in a web view placed below the scene header, picking the page from an integer
 * saved in player preferences. StartState reads that integer: 1 loads a page directly, while 2 and
 * 3 write a CreditsView value into the shared ViewController. UpdateView switches on that view ID,
 * sets the title, pushes the web view below the header and shows it. The back handler hides and
 * blanks the web view before returning to the previous state.
 */
using UnityEngine;
using System;

public class Credits : GarsaVik.SceneManager.New.SceneManager {
	/// <summary>
	/// Reference height for scaling header sizes; on a 880-pixel-tall screen the scale factor is
	/// 880 / 1760 = 0.5.
	/// </summary>
	const float mfOriginalScreenHeight = 1760f;
	public UILabel title;
	public UISprite header;
	private float aspectRatio;
	private int pos;
	private int HeaderHeight;

	/// <summary>
	/// The ViewController stores a plain int, so any value outside CreditsView reads back as NONE.
	/// </summary>
	private CreditsView pCurrState {
		get {
			if(Enum.IsDefined(typeof(CreditsView),ViewController.pInstance.CurrView)) {
				return (CreditsView) ViewController.pInstance.CurrView;
			}
			return CreditsView.NONE;
		}
		
		set {
			ViewController.pInstance.CurrView = (int) value;
		}
	}
	
	void Awake () {
		ViewController.pInstance.mSceneManager = this;
	}

	public override bool UpdateView(int mViewID){
		ViewController.pInstance.CurrViewName = ((CreditsView)mViewID).ToString();
		// The header's extent below its center is scaled to the screen. For example, a size of 200
		// and a center of 0 on a 1760-pixel screen give a top margin of 200.
		HeaderHeight = (int) ((header.localSize.y - header.localCenter.y) * (Screen.height/ mfOriginalScreenHeight));
		switch((CreditsView)mViewID){
		case CreditsView.TERMSOFSERVICE:
			if (title != null){
				title.text = "TERMS OF SERVICE";
			}
			WebView.LoadUrl(Constants.TERMS_OF_SERVICES);
			WebView.SetMargin(15,HeaderHeight, 15, 15);
			WebView.Show();
			return true;
		case CreditsView.PRIVACYPOLICY:
			if (title != null){
				title.text = "PRIVACY POLICY";
			}
			WebView.LoadUrl(Constants.PRIVACY_POLICY);
			WebView.SetMargin(15,HeaderHeight, 15, 15);
			WebView.Show();
			return true;
		}
		// Any other view ID is not handled here, so it returns false and shows nothing.
		return false;
	}

	public override void StartState(){
		WebView.Init(null);
		int identifier = PlayerPrefs.GetInt("Jalvabex_Credits");
		aspectRatio = (float)Screen.width/(float)Screen.height;
		// For a 1080x1920 screen the aspect ratio is 0.5625, so a header height of 100 gives pos =
		// 56 + 100 = 156.
		pos = (int)(aspectRatio * header.height) + header.height;
		if(identifier == 1){
			if (title != null){
				title.text = "CREDITS";
			}

			
			WebView.LoadUrl("https://games-dev.example/html/TERMS_OF_USE_v1.html");
			WebView.SetMargin(15,pos - 45, 15, 15);
			WebView.Show();
		}else if(identifier == 2){
			pCurrState = CreditsView.PRIVACYPOLICY;
		}else if(identifier == 3){
			pCurrState = CreditsView.TERMSOFSERVICE;
		}
		// This flag is set for every identifier; a missing key reads as 0, which leaves the web
		// view hidden.
		mIsLevelProcessed = true;
	}

	void DeactivateWebView(){
		WebView.Hide();
		// Loading a blank page keeps the last document from reappearing the next time the view is
		// shown.
		WebView.LoadUrl("about:blank");
	}
	
	public override void OnClickBackListener(){
		DeactivateWebView();
		ViewController.pInstance.SwitchToPrevState();
	}
	
}
