/*
 * Fills one game card's title, subtitle and description labels with the given text. The icon
 * sprite changes only for the "NFL" key; "NBA" and any other value keep the current sprite.
 */
using UnityEngine;
using SimpleJSON;
using GarsaVik.SceneManager;
using GarsaVik.HTTPService;
using GarsaVik.Asset;


public class MultiProductLobbyGameItemHandler: MonoBehaviour 
{
	public UIButton selectsprotsBtn;
	public UISprite game_iconSprite;
	public UILabel game_TitleTxt;
	public UILabel game_SubTitleTxt;
	public UILabel game_descTxt;
	

	public void AssignMultiProductIteminfo(string spritename, string titletext, string subtitletext, string desctext)
	{
		game_TitleTxt.text = titletext;
		game_SubTitleTxt.text = subtitletext;
		game_descTxt.text = desctext;

		switch(spritename)
		{
			case "NFL":
				game_iconSprite.spriteName="NFLIcon@1x";
				break;
			case "NBA":
				break;
		}
	}
}
