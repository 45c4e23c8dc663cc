/*
 * Shows a recovery header and message read from PlayerPrefs. Both leaving buttons delete those two
 * keys and save before loading their next scene, and the help button opens a support mail link.
 */
using System.Text;
using UnityEngine;

public class AccountRecoverd : MonoBehaviour
{
	
	public UILabel uilHdr ;
	public UILabel uiilMsg ;
	
	
	// Use this for initialization
	void Start ()
	{
		//if the error exists; display the error
		if(uilHdr != null)
		{
			string errHDR = PlayerPrefs.GetString("ACC_REC_HDR") ;
			
			// A missing or empty key reads as an empty string, so the label keeps its scene text.
			if(errHDR.Length>0)
			{
				uilHdr.text =  PlayerPrefs.GetString("ACC_REC_HDR") ;
			}
			
		}
		
		if (uiilMsg!=null)
		{
			string errMsg = PlayerPrefs.GetString("ACC_REC_MSG") ;
			
			if(errMsg.Length>0)
			{
				uiilMsg.text =  PlayerPrefs.GetString("ACC_REC_MSG") ;
			}
		}
		
	}
	
	public void OnClickBack()
	{
		PlayerPrefs.DeleteKey("ACC_REC_HDR") ;
		PlayerPrefs.DeleteKey("ACC_REC_MSG") ;
		PlayerPrefs.Save() ;
		Application.LoadLevel("Jalvabex_RecoverAccount") ;
	}
	
	public void OnClickDone()
	{
		PlayerPrefs.DeleteKey("ACC_REC_HDR") ;
		PlayerPrefs.DeleteKey("ACC_REC_MSG") ;
		PlayerPrefs.Save() ;
		Application.LoadLevel("Jalvabex_GarsaVikSignIn") ;
	}
	
	public void  OnClickHelpAndSupport()
	{
		string sendMailToURL = JalvabexUtils.FormEmailTemplate("support@fantasyhub.example", null, null) ;
		Application.OpenURL(sendMailToURL);
	}
}
