/*
 * Shows a terms-of-service screen from a prefab loaded from Resources, with an embedded web view
 * of the terms page fitted between a header and a footer. Init creates at most one instance under
 * a UI parent, shows the fan or social panel by play mode, starts the web view coroutine and
 * registers a back-button handler, which OnDestroy removes again. Update hides the web view while
 * a status or alert dialog is up and shows it otherwise. Accepting sends an auth request; success
 * stores a PlayerPrefs flag and destroys the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GarsaVik.Auth.Request;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.LocationService;

public class TermsOfService : MonoBehaviour
{
    private const string TOSPreafbName = "TermsOfService";
    /// <summary>
    /// Reference screen height that sprite sizes are scaled against; on a 880-pixel-tall screen the
    /// factor is 880 / 1760 = 0.5.
    /// </summary>
    private const float mfOriginalScreenHeight = 1760f;

    [Header("Scene reference")]
	public UIButton _BtnAccept;
	public UIButton _BtnDecline;
	public UIToggle _ChkBoxAgreement;
	public UILabel _LinkLabel;
	public GameObject _AndroidGO;
	public Component _WebMediaterComponent;

    public GameObject _fanTOS;
    public GameObject _socialTOS;

	[Header("Web view dependencies")]
	public UISprite _Header;
	public UISprite _Ffooter;
    public UISprite _socFooter;




	public static TermsOfService Instance;

    public static bool IsActive
    {
        get { return (Instance != null); }
    }

    /// <summary>
    /// Filled on the first read of pTOSPrefab and reused after that.
    /// </summary>
    private static GameObject mTOSPrefab;
    public static GameObject pTOSPrefab
    {
        get
        {
            if (mTOSPrefab == null)
            {
                mTOSPrefab = (GameObject)Resources.Load(TOSPreafbName, typeof(GameObject));
            }
            return mTOSPrefab;
        }
    }


    /// <summary>
    /// Only the presence of the "TOS" key counts; its stored value is never read. Setting true
    /// deletes the key, setting false writes it.
    /// </summary>
    public static bool IsTOSRequiered
    {
        get
        {
            if (PlayerPrefs.HasKey("TOS"))
                return false;
            else
                return true;
        }
        set
        {
            if (value)
            {
                if (PlayerPrefs.HasKey("TOS"))
                    PlayerPrefs.DeleteKey("TOS");
            }
            else
            {
                PlayerPrefs.SetInt("TOS", 1);
            }
        }
    }

    public static void Init(GameObject UIParent)
    {
        // A second Init while Instance is set does nothing, so only one screen exists at a time.
        if (Instance != null)
        {
            return;
        }

        TermsOfService tosObj = NGUITools.AddChild(UIParent, pTOSPrefab).GetComponent<TermsOfService>();

        if (Constants.AppUserPlayMode == UserPlayMode.SOC)
        {
            tosObj._fanTOS.SetActive(false);
            tosObj._socialTOS.SetActive(true);
        }
        else
        {
            tosObj._fanTOS.SetActive(true);
            tosObj._socialTOS.SetActive(false);
        }

		// The coroutine runs until its first yield right here, while Instance is still null, so
		// its wait loop holds it until Instance is assigned at the end of Init.
		tosObj.StartCoroutine("InitWebView");
        tosObj._AndroidGO.SetActive (false);
        // Removed again in OnDestroy.
        ViewController.pInstance.mSceneManager.BackActionReciverCB += tosObj.OnClickBackListener;
        tosObj.OnValueChangeAcceptAgreement();
        Instance = tosObj;
    }

    IEnumerator InitWebView()
    {
        while (Instance == null)
        {
            yield return null;
        }

		float aspectRatio = (float)Screen.width/(float)Screen.height;
		// Header height in screen pixels is the sprite height minus its centre y, scaled. Height
		// 200, centre y 50, screen 880: (200 − 50) × 0.5 = 75.
		int headerHeight = (int)((_Header.localSize.y - _Header.localCenter.y) * (Screen.height/mfOriginalScreenHeight));
        int footerHeight = 1;

        if (Constants.AppUserPlayMode == UserPlayMode.SOC)
        {
            // The footer centre lies below the origin, so its y is negated before subtracting.
            // Height 150, centre y −40, screen 1760: (150 − 40) × 1 = 110.
            footerHeight = (int)((_socFooter.localSize.y - ((-1f) * _socFooter.localCenter.y)) * (Screen.height / mfOriginalScreenHeight));
        }
        else
        {
            footerHeight = (int)((_Ffooter.localSize.y - ((-1f) * _Ffooter.localCenter.y)) * (Screen.height / mfOriginalScreenHeight));
        }


        WebView.Init(null);
		WebView.LoadUrl(Constants.TERMS_OF_SERVICES);
		// Left and right margins stay fixed at 15; top and bottom keep the page clear of the
		// header and footer.
		WebView.SetMargin(15,headerHeight,15,footerHeight);
		WebView.Show ();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Called every frame, so the web view is hidden or shown again as soon as a dialog opens or
    /// closes.
    /// </summary>
    void Update()
    {
        if (StatusDialog.pIsActive || AlertDialog.mIsActive)
        {
            HideWebView();
        }
        else
        {
            ShowWebView();
        }
    }

    public void OnClickBackListener(GameObject go)
    {
        // Social mode closes the screen at once, fan mode asks first, and any other mode ignores
        // back.
        if (Constants.AppUserPlayMode == UserPlayMode.SOC)
        {
            NGUITools.Destroy(gameObject);
            HideWebView();
        }
        else
        {
            if (Constants.AppUserPlayMode == UserPlayMode.FAN)
            {
                AlertDialogAction contAction = new AlertDialogAction("Continue", "CONTINUE", null);
                AlertDialogAction canAction = new AlertDialogAction("Cancel", "CANCEL", null);

                AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertWithActions("Terms Of Service is required to play fantasy game", new List<AlertDialogAction> { contAction, canAction }, TosDeclineListener);
                AlertDialog.Instance.Create(alertInfo);
            }
        }

    }

    private void TosDeclineListener(AlertDialogInfo alertInfo)
    {
        // Only CONTINUE closes the screen; CANCEL leaves it open.
        if (alertInfo.command == "CONTINUE")
        {
            Destroy(gameObject);
        }
    }

	public void OnClickTermsOfService()
	{
		Application.OpenURL(Constants.TERMS_OF_SERVICES);
	}

    public void OnClickAcceptBtn()
    {
        StatusDialog.Show();
        AuthRequest tosRequest = new AuthRequest(true);
        tosRequest.udid = SystemInfo.deviceUniqueIdentifier;

        SendAuthRequest.AcceptTermsOfService(tosRequest, AcceptTermsOfServiceListener);
    }

	public void OnValueChangeAcceptAgreement()
	{
        _BtnAccept.isEnabled = ((!_ChkBoxAgreement.value)) ? true : false;
    }

	void HideWebView()
	{
		WebView.Hide ();
	}

	void ShowWebView()
	{
		WebView.Show ();
	}

	private void DeactivateWebView() 
	{
		WebView.Hide();
		WebView.LoadUrl("about:blank");
	}

    private void AcceptTermsOfServiceListener(HTTPResponse response)
    {
        // Fail and ServerError show an alert only when the response carries one; Success and every
        // other status count as acceptance.
        switch (response.responseStatus)
        {
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    response.alertinfo.actionCB = AlertDialogActionListener;
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;

            case ResponseStatus.Success:
            default:
                JalvabexUtils.Log("TOS Accept Req Success", 300);
                // Stored so IsTOSRequiered returns false on later launches.
                IsTOSRequiered = false;
                Destroy(gameObject);
                break;
        }
        // Runs after every outcome, so the status dialog opened in OnClickAcceptBtn always closes.
        StatusDialog.Hide();
    }

    public void AlertDialogActionListener(AlertDialogInfo alertInfo)
    {
        if (alertInfo.command == "CONTINUE")
        {
            JalvabexUtils.QuitApp();
        }
    }

	void OnDestroy()
	{
		// The scene manager is checked for null before the handler is removed.
		if (ViewController.pInstance.mSceneManager != null)
			ViewController.pInstance.mSceneManager.BackActionReciverCB -= OnClickBackListener;
		WebView.DeInit ();
	}
}
