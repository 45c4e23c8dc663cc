/*
 * Plain data holder pairing a display name, a sprite name and a menu item.
 */
using UnityEngine;

	public class LobbyMenuList
	{
		public string dispName;
		public string spriteName;
		public MenuItems mItem;

		public LobbyMenuList ()
		{
		}
	}
