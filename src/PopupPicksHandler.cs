/*
 * Turns on the background sprite that matches the current game screen, comparing the given string
 * with the names of AbstractGamePlay.GameScreen values. Only the team, player, prop and quick pick
 * screens are handled, and any other string changes nothing.
 */
using System;
using UnityEngine;

public class PopupPicksHandler : MonoBehaviour
{

    public PopupPicksItems popupPicksItems;

    public void SetBackGround(String currentScreen)
    {

        if (currentScreen == AbstractGamePlay.GameScreen.TeamPick.ToString())
        {

            if (popupPicksItems.teamPicksBgSprt != null)
            {
                // Sprites are only ever activated here, so a background shown earlier stays
                // visible if this is called again with a different screen.
                popupPicksItems.teamPicksBgSprt.gameObject.SetActive(true);
            }

        }
        else if (currentScreen == AbstractGamePlay.GameScreen.PlayerPick.ToString())
        {

            if (popupPicksItems.plyrPicksBgSprt != null)
            {
                popupPicksItems.plyrPicksBgSprt.gameObject.SetActive(true);
            }

        }
        else if(currentScreen == AbstractGamePlay.GameScreen.PropPick.ToString()){

            if (popupPicksItems.propPicksBgSprt != null)
            {
                popupPicksItems.propPicksBgSprt.gameObject.SetActive(true);
            }
        }
        else if (currentScreen == AbstractGamePlay.GameScreen.QuickPicks.ToString())
        {

            if (popupPicksItems.quickPicksBgSprt != null)
            {
                popupPicksItems.quickPicksBgSprt.gameObject.SetActive(true);
            }

        }

    }
    [Serializable]
    public sealed class PopupPicksItems
    {
        /// <summary>
        /// SetBackGround never touches the offense and defense sprites.
        /// </summary>
        public UISprite teamPicksBgSprt, plyrPicksBgSprt, propPicksBgSprt, quickPicksBgSprt, plyrPicksOffenseBgSprt, plyrPicksDefenseBgSprt;
    }

}
