// One row of the lobby's main menu (LobbyManager._MainMenuOptionsPref): the entry's icon and label, and its button calling back with the entry.
using UnityEngine;
using GarsaVik.Asset;

public class LobbyMenuItem : AssetParser
{
	public UISprite _Icon;
	public ButtonLabel _MenuButton;

	/// <summary>
	/// obj1 is the LobbyMenuList entry, obj2 the EventDelegate its button runs.
	/// </summary>
	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		LobbyMenuList item = obj1 as LobbyMenuList;
		_Icon.spriteName = item.spriteName;
		FillButton(_MenuButton, item.dispName, obj2 as EventDelegate);
	}

	public override void DeInit()
	{
	}

	public override void Reset()
	{
	}
}
