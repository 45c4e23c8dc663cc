/*
 * Drives the side bet create/accept popup in two modes chosen by a bool in obj3. One mode is a
 * confirmation view, whose accept button runs a delegate from the caller and whose cancel button
 * destroys the popup; the other is a result alert for a created or accepted bet. obj2 is an
 * ArrayList holding the mode name ("accept", with anything else treated as create), that delegate,
 * and an optional invite id, which the create alert saves to PlayerPrefs under SB_INV_DET.
 * PopupShowDuration can close the popup after a delay, resetting the view state and the shared
 * SceneManager.isPopThere flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GarsaVik.SideBet;
using Pair = System.Collections.Generic.KeyValuePair<string,object>;
using GarsaVik.Notifications;
using GarsaVik.Asset;

public class SideBetCreateAndAcceptHandler : AssetParser {

	// Called once the popup has been closed after its display duration.
    public delegate void SidebetAcceptPopupClosedListener();

	/// <summary>
	/// References to both child views. SetData turns on one of createOrAcceptConfirmationGo,
	/// sideBetCreatedAlertGo or sideBetAcceptedAlertGo and never turns the others off.
	/// </summary>
	[System.Serializable]
    public class SideBetCreateAndAcceptItems {

        public GameObject createOrAcceptConfirmationGo;
        public GameObject sideBetCreatedAlertGo;
        public GameObject sideBetAcceptedAlertGo;

        public UISprite bgSprite;

        //Cret or Accept
        [Header("Create or Accept Go")]
        public UILabel PopupTitleTxt;
		public UILabel PopupBodyTxt;
		public UILabel SB_PICKAMT_VALTxt;
		public UIButton PopupCancleBtn;
		public UIButton PopupAcceptBtn;

        //Create SideBet
        [Header("Create Sidebet Go")]
        public UILabel sbc_PopupTitleTxt;
		public UIButton sbc_PopupCloseBtn;

        //Accept Sidebet
        [Header("Accept Sidebet Go")]
        public UILabel sba_PopupTitleTxt;
		public UIButton sba_PopupCloseBtn;
    }

    public SideBetCreateAndAcceptItems sbCreateAndAcceptItems;

	/// <summary>
	/// Create details taken from the SBInfo passed in confirmation mode. When it is null, the bet's
	/// Pa is shown instead.
	/// </summary>
	private SbCreate sbcreate;

    /// <summary>
    /// Starts the timed close; the popup stays up until the coroutine finishes.
    /// </summary>
    public void PopupShowDuration(ToastDuration duration, SidebetAcceptPopupClosedListener listener) {
		StartCoroutine (DestroyPopup (duration, listener));
	}

    IEnumerator DestroyPopup(ToastDuration duration, SidebetAcceptPopupClosedListener listener) {
		// The duration enum, cast to int, is used directly as the number of seconds to wait.
		yield return new WaitForSeconds ((int)duration);
		// The rest of this coroutine step keeps running after DestroyImmediate, so the state
		// change, the listener and the flag reset all happen after the object is gone.
		NGUITools.DestroyImmediate(this.gameObject);
		ViewController.pInstance.CurrState = GameState.SideBetsMarket;
		if (listener != null) {
			listener.Invoke();
		}
		SceneManager.isPopThere = false;
	}
	
	public override void SetData (MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		// Nothing happens unless obj3 is a boxed bool. True selects the confirmation view, and
		// false selects the result alert.
		if (obj3 != null && obj3 is bool) {
            
            // Converting the boxed bool to Nullable<bool> always yields a value here, because the
            // is-check has already passed.
            System.Nullable<bool> origin = obj3 as System.Nullable<bool>;
			if (obj2 != null && obj2 is ArrayList)
			{
				
				ArrayList _args = obj2 as ArrayList;
				
				EventDelegate _closeBtnClick = null ;
				
				// _args[0] must be a non-null string because Equals is called on it. _args[1] is
				// the delegate wired to the accept or close button.
				string name = _args[0] as string;
				EventDelegate _eventDelegate = _args[1] as EventDelegate;

                // inviteId starts at 0 and is replaced when a third element exists. If that
                // element is not a boxed int, the result is null, and saving it stores an empty
                // string.
                int? inviteId = new int?(0);
                if (_args.Count == 3) {
                    inviteId = _args[2] as int?; 
                }

                if (null != sbCreateAndAcceptItems.bgSprite) {
                    // Any name other than "accept" is treated as create, here and in the checks
                    // below.
                    if (name.Equals("accept")) {
                        sbCreateAndAcceptItems.bgSprite.spriteName  = "ActiveSideBetBG_tinted@1x";
                    }
                    else {
                        sbCreateAndAcceptItems.bgSprite.spriteName = "CreateSideBetBG_tinted@1x";
                    }
                }


                if (origin.Value == true) {
                    sbCreateAndAcceptItems.createOrAcceptConfirmationGo.SetActive(true);

                    //OnclickListnerl Registring 
                    EventDelegate.Set (sbCreateAndAcceptItems.PopupAcceptBtn.onClick, _eventDelegate);
                    // EventDelegate.Set clears earlier handlers before adding, so a reused popup
                    // does not stack clicks. Cancel only destroys the popup.
                    _closeBtnClick = new EventDelegate (this, "OnClickDestroythisPopUp");
                    EventDelegate.Set (sbCreateAndAcceptItems.PopupCancleBtn.onClick, _closeBtnClick);
                    // Changing Popup Strings.
                    if (null != sbCreateAndAcceptItems.PopupTitleTxt) {
                        if(name.Equals("accept")){
                            sbCreateAndAcceptItems.PopupTitleTxt.text = Localization.Get("SIDEBET_ACCEPT_CONFIRM_POPUP_TITLE");
                        }
                        else{
                            sbCreateAndAcceptItems.PopupTitleTxt.text = Localization.Get("SIDEBET_CREATE_CONFIRM_POPUP_TITLE");
                        }
                    }

                    if (null != sbCreateAndAcceptItems.PopupBodyTxt) {
                        if (name.Equals("accept")) {
                            sbCreateAndAcceptItems.PopupBodyTxt.text = Localization.Get("SIDEBET_CONFIRM_POPUP_MSG_ACCEPT");
                        }
                        else {
                            sbCreateAndAcceptItems.PopupBodyTxt.text = Localization.Get("SIDEBET_CONFIRM_POPUP_MSG_CREATE");
                        }
                    }

                    if (null != sbCreateAndAcceptItems.SB_PICKAMT_VALTxt)
                    {
                        if (name.Equals("accept"))
                        {
                            sbCreateAndAcceptItems.PopupBodyTxt.text = Localization.Get("SIDEBET_CONFIRM_POPUP_MSG_ACCEPT");
                        }
                        else
                        {
                            sbCreateAndAcceptItems.PopupBodyTxt.text = Localization.Get("SIDEBET_CONFIRM_POPUP_MSG_CREATE");
                        }

                        // The amount is sbcreate.EntryFee when the SBInfo carries create data and
                        // sb.bet.Pa otherwise, both in compact metric form. An obj1 that is not an
                        // SBInfo leaves the amount text unchanged.
                        if (null != obj1 && obj1 is SBInfo) {

                            SBInfo sb = obj1 as SBInfo;
                            sbcreate = sb.sbcreate;

                            if (null != sbcreate) {
                                sbCreateAndAcceptItems.SB_PICKAMT_VALTxt.text = JalvabexUtils.ConvertLargeNumberToMetrics(sbcreate.EntryFee);
                            }
                            else {
                                sbCreateAndAcceptItems.SB_PICKAMT_VALTxt.text = JalvabexUtils.ConvertLargeNumberToMetrics(sb.bet.Pa);
                            }
                        }
                    }
                }
                else {

                    // In alert mode the caller's delegate goes on the close button of the accept
                    // or create alert, since this mode has no accept button.
                    if(name.Equals("accept")){
                        EventDelegate.Set (sbCreateAndAcceptItems.sba_PopupCloseBtn.onClick, _eventDelegate);
                    }else{
                        EventDelegate.Set (sbCreateAndAcceptItems.sbc_PopupCloseBtn.onClick, _eventDelegate);
                    }

                    // For both names, the title and the alert object are set only when
                    // sbc_PopupTitleTxt is assigned.
                    if (null != sbCreateAndAcceptItems.sbc_PopupTitleTxt) {
                        if (name.Equals("accept")) {
                            sbCreateAndAcceptItems.sba_PopupTitleTxt.text = Localization.Get("SIDEBET_ACCEPT_POPUP_TITLE");
                            sbCreateAndAcceptItems.sideBetAcceptedAlertGo.SetActive(true);
                        }
                        else {
                            sbCreateAndAcceptItems.sbc_PopupTitleTxt.text = Localization.Get("SIDEBET_CREATED_POPUP_TITLE");
                            sbCreateAndAcceptItems.sideBetCreatedAlertGo.SetActive(true);

                            // Only the create alert saves the invite id.
                            // SideBetCreatedPopupEventListener reads it for its invite and deletes
                            // it when the alert closes.
                            PlayerPrefs.SetString("SB_INV_DET",inviteId.ToString());
                            PlayerPrefs.Save();
                        }
                    }  
                }
			}
		}
	}

    public override void DeInit()
    {
		
	}
	
	public override void Reset()
    {
	}

    /// <summary>
    /// Unlike DestroyPopup, this leaves the view state alone and calls no listener; it only removes
    /// the popup and clears isPopThere.
    /// </summary>
    public void OnClickDestroythisPopUp(){
        NGUITools.Destroy(this.gameObject);
        SceneManager.isPopThere = false;
    }
}
