/*
 * Older scene base class that sends the Escape key to OnClickBackListener only when no keyboard,
 * dialog or popup is showing. It also offers a quit confirmation that closes the application on
 * Continue.
 */
using System;
using System.Collections.Generic;
using GarsaVik.Notifications;
using UnityEngine;

/* Core Class for All State Classes for all GameStates
 * Incharge of State eHandler and State Controllers...
 * 
 * */
public abstract class SceneManager : MonoBehaviour
{
    public static bool isPopThere = false;
    public abstract void OnClickBackListener();

    public int isKeyBoardOpen = 0;
    DateTime prevTime = new DateTime ();

    void Update ()
    {
        if(!TouchScreenKeyboard.visible && !StatusDialog.pIsActive && !AlertDialog.mIsActive && !isPopThere)
        {
            // isKeyBoardOpen is 1 after any blocked frame. The first clear frame only stamps
            // prevTime and resets it, and Escape counts only once getDateTimeDiff reports more
            // than 500 since that stamp.
            if(isKeyBoardOpen == 1)
            {
                prevTime = DateTime.Now;
                isKeyBoardOpen = 0;
            }
            else
            {
                double timeDiff = JalvabexUtils.getDateTimeDiff(DateTime.Now , prevTime);

                if (timeDiff > 500 && Input.GetKeyDown (KeyCode.Escape)) {
                    OnClickBackListener ();
                }
            }
        }
        else
        {
            isKeyBoardOpen = 1;
        }
    }

    public void QuitApp()
    {
        AlertDialogAction negativeAction = new AlertDialogAction("Continue", "CONTINUE", null);
        AlertDialogAction positiveAction = new AlertDialogAction("Cancel", "CANCEL", null);
        AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertWithActions(Localization.Get("QUIT_THE_GARSAVIK_RINGIT"), new List<AlertDialogAction>() { negativeAction, positiveAction },AppQuitListner);
        AlertDialog.Instance.Create(alertInfo);
    }

    private void AppQuitListner(AlertDialogInfo alertInfo)
    {
        // Only the CONTINUE command quits, and any other command does nothing here.
        if (alertInfo.command == "CONTINUE")
        {
            Application.Quit();
        }
    }
}
