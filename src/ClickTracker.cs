/*
 * Logs a click for a UI button, using the ClickData entry whose GameState matches the current view
 * state, or else an entry whose GameState is None. SetButtonId stores entries and puts
 * OnButtonClicked first in the button's onClick list. AttachClickTracker hooks up a tracker only
 * if one is already on the button.
 */
using UnityEngine;
using System.Collections.Generic;
using DataCollection;

[System.Serializable]
public class ClickData {
    public GameState GameState;
    public int ButtonId;
    public int VarientId;

    /// <summary>
    /// A GameState of None marks the fallback entry, and VarientId defaults to -1.
    /// </summary>
    public ClickData(int buttonId, GameState state = GameState.None, int varientId = -1) {
        GameState = state;
        ButtonId = buttonId;
        VarientId = varientId;
    }
}

public class ClickTracker : MonoBehaviour {
 
    public List<ClickData> _ClickDataItems;

    public void OnButtonClicked() {

        if(_ClickDataItems.Count == 0) {
            return;
        }

        //Find in current state
        ClickData tempData = null;
        // Find returns the first match. With entries [None→5, LoginScreen→7] and state
        // LoginScreen, 7 is logged. In any other state 5 is logged, and if nothing matches no
        // event is logged.
        tempData = _ClickDataItems.Find(x => { return x.GameState == ViewController.pInstance.CurrState; });
      
        //Find in none state
        if(tempData == null) {
            tempData = _ClickDataItems.Find(x => { return x.GameState == GameState.None; });
        }
                
        if(tempData != null) {
            DataCollectionNotifier.LogClickEvent(tempData.ButtonId, tempData.VarientId);
        }
    }

    public void SetButtonId(int buttonId, UIButton button) {
        SetButtonId(new ClickData(buttonId), button);
    }

    public void SetButtonId(ClickData data, UIButton button) {
        if(_ClickDataItems == null) {
            _ClickDataItems = new List<ClickData>();
        }

        _ClickDataItems.Add(data);

        EventDelegate newDelegate = new EventDelegate(this, "OnButtonClicked");

        // Removes an equal delegate first so repeated calls don't stack handlers. Inserting at
        // index 0 then logs the click before the button's other handlers run.
        EventDelegate.Remove(button.onClick, newDelegate);

        if(button.onClick != null && button.onClick.Count > 0) {
            button.onClick.Insert(0, newDelegate);
        } else {
            MonoBehaviorExt.AttachTo(newDelegate, button.onClick);
        }
    }

    public static void AttachClickTracker(UIButton button) {
        ClickTracker tracker = button.gameObject.GetComponent<ClickTracker>();

        if(tracker != null) {

            //Attach events to Button
            EventDelegate tempDelagate = new EventDelegate(tracker, "OnButtonClicked");
            MonoBehaviorExt.AttachTo(tempDelagate, button.onClick);
        }
    }
}
