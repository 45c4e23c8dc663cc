using UnityEngine;
using GarsaVik.SceneManager.New;

// The how-to-play screen of the Jalvabex_HTP_PRO scene, shown on a first launch: it plays the
// how-to-play video and goes on to the login screen when the player continues or goes back.
public class HowToPlay : GarsaVik.SceneManager.New.SceneManager
{
	void Awake ()
	{
		ViewController.pInstance.mSceneManager = this;
	}

	public override void StartState ()
	{
		mIsLevelProcessed = true;
	}

	public override void OnStateUpdated (GameState currentState, GameState previousState)
	{
		ViewController.pInstance.CurrView = (int)HTPState.SCENE1;
	}

	public override bool UpdateView (int mViewID)
	{
		ViewController.pInstance.CurrViewName = ((HTPState)mViewID).ToString ();
		if ((HTPState)mViewID == HTPState.SCENE1) {
			JalvabexUtils.PlayVideo (Constants.FILE_MOVIE_HOW_TO_PLAY_SOC);
		}
		return true;
	}

	public void OnClickContinue ()
	{
		ViewController.pInstance.CurrState = GameState.LoginScreen;
	}

	public override void OnClickBackListener ()
	{
		OnClickContinue ();
	}
}
