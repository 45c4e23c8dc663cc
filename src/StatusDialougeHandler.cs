/*
 * Fills the status dialog prefab's title and body labels, picking between two label groups based
 * on whether the loaded scene is the multi-product lobby. Awake shows the matching group, hides
 * the other and sets a localized loading title. SetData, which StatusDialog.Show(title, body)
 * calls, routes text through SetTitle and SetBody, which check the same scene name so the text
 * lands in the visible group.
 */
using GarsaVik.Asset;
using UnityEngine;

public class StatusDialougeHandler :AssetParser
{
	public GameObject _NormalGO;
	public CustomLabel _NormalTitle;
	public CustomLabel _NormalBody;
	public GameObject _SportsGO;
	public CustomLabel _SportsLobbyTitle;
	public CustomLabel _SportsBody;
	
	void Awake()
	{
		if(Application.loadedLevelName == "Jalvabex_Multi_Product_Lobby"){
			if(_NormalGO != null)
				_NormalGO.SetActive(false);
			if(_SportsGO != null)
				_SportsGO.SetActive(true);
		}else{
			if(_NormalGO != null)
				_NormalGO.SetActive(true);
			if(_SportsGO != null)
				_SportsGO.SetActive(false);
		}
		
		SetTitle(Localization.Get("TITLE_LOADING"));
	}
	

	
	public override void SetData(MonoBehaviour target,object obj1=null,object obj2=null,object obj3=null)
	{
		// Non-string arguments, null included, become empty; an empty title falls back to the
		// loading text, while an empty body is written as is.
		string title  = (obj1 is string ? obj1 as string : string.Empty);
		string body = (obj2 is string ? obj2 as string : string.Empty);

		if(string.IsNullOrEmpty(title))
		{
			SetTitle(Localization.Get("TITLE_LOADING"));
		}
		else
		{
			SetTitle(title);
		}
		SetBody(body);
	}
	
	public override void DeInit()
	{
	}
	
	public override void Reset()
	{
	}

	public void SetTitle(string text)
	{
		if(Application.loadedLevelName == "Jalvabex_Multi_Product_Lobby")
		{
			if(_SportsLobbyTitle != null && _SportsLobbyTitle.CustomLabelItem != null)
				FillCustomLabel(_SportsLobbyTitle, text);
		}else
		{
			if((_NormalTitle != null) && (_NormalTitle.CustomLabelItem != null))
			FillCustomLabel(_NormalTitle, text);
		}
	}
	
	public void SetBody(string text)
	{
		if(Application.loadedLevelName == "Jalvabex_Multi_Product_Lobby")
		{
			if(_SportsBody != null && _SportsBody.CustomLabelItem != null)
				FillCustomLabel(_SportsBody, text);
		}else
		{
			if((_NormalBody != null) && (_NormalBody.CustomLabelItem != null))
			FillCustomLabel(_NormalBody, text);
		}
	}
	void OnEnable()
	{
		StatusDialog.pIsActive = true;
	}
	
	void OnDestroy()
	{
		// Setting false makes StatusDialog destroy and forget its tracked dialog, which frees the
		// slot Show and ShowTransitionDialouge check before creating a new one.
		StatusDialog.pIsActive = false;
	}
	
	void OnDisable()
	{
		StatusDialog.pIsActive = false;
	}
}
