/*
 * Handles the side bet created alert's buttons: closing deletes the stored SB_INV_DET invite id
 * and restores the market view state, while inviting reads that id and opens the SBINVITE friend
 * invite.
 */
using UnityEngine;

using GarsaVik;


public class SideBetCreatedPopupEventListener : MonoBehaviour {

	void Start () {
	
	}
    
    public void OnClosePopup(){
		PlayerPrefs.DeleteKey ("SB_INV_DET");
		PlayerPrefs.Save ();
		Destroy (this.gameObject);
		ViewController.pInstance.CurrState = GameState.SideBetsMarket;
		SceneManager.isPopThere = false;
	}
	
	public  void OnClickInviteFriends(){

		JalvabexUtils.Log (PlayerPrefs.GetString("SB_INV_DET"), 300);
		Destroy (this.gameObject);
		// Get the Parednt object.
		GameObject parent = GameObject.Find ("UI Root");
		
		if (parent != null) 
		{
			string message = PlayerPrefs.GetString("SB_INV_DET");
			ViewController.pInstance.CurrView = 24;
            Friends.INIT (DeepLink.AppLinkRequestType.SBINVITE, parent, DeepLink.ApplinkType.invite, message);
		}
	}
}
