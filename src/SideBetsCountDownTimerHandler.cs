/*
 * Shows the time left until a side bet pick expires, given as a UTC millisecond timestamp string.
 * Under one day it writes the full date and updates an mm:ss countdown every second until expiry,
 * then hides the time label's parent. A day or more shows a short date and a day count. The
 * timestamp is kept so that OnEnable can restart the coroutine when the object becomes active
 * again.
 */
using UnityEngine;
using System;
using System.Collections;
using GarsaVik;

public class SideBetsCountDownTimerHandler : MonoBehaviour {

	public UIButton button;
    public UILabel dateLabel;
	public UILabel timeLabel;

	private string utcStartDate;

	void Start () {
	
	}

    void OnEnable(){

        if (null != this.utcStartDate) {
            StartCoroutine("SideBetPickCountDown", this.utcStartDate);
        }
    }

	/// <summary>
	/// Stores the timestamp for later OnEnable restarts and starts the countdown at once.
	/// </summary>
	private void GetCountDownTime(string utcDateStr){

		this.utcStartDate = utcDateStr;
		StartCoroutine("SideBetPickCountDown", utcStartDate);
	}

	IEnumerator SideBetPickCountDown (string utcDateStr) {

        if (null != utcDateStr && utcDateStr.Length > 0) {

            long ms = 0;
            DateTime pickPresentDat = DateTime.Now;
            // A string that is not a whole number skips every display update.
            if (long.TryParse(utcDateStr, out ms)) {

                DateTime pickExpiryDateAndTime = JalvabexUtils.ConvertUTCToLocalTime(ms);
                TimeSpan ts = pickExpiryDateAndTime - pickPresentDat;

                // The cast truncates toward zero, so 23.9 hours gives 0 and takes the countdown
                // path. Expiries more than a day in the past give a negative count and match
                // neither branch.
                int noDs = (int)ts.TotalDays;

                if (null != this.dateLabel) {

                    if (noDs == 0) {
                        this.dateLabel.text = pickExpiryDateAndTime.ToString("MMM dd, yyyy hh:mm tt");
                    }

                    if (noDs > 0) {
                        this.dateLabel.text = pickExpiryDateAndTime.ToString("MM/dd/yy");
                    }
                }

                if (null != this.timeLabel) {
                    
                    if (noDs == 0) {

                        DateTime presentDateTime = DateTime.Now;
                        TimeSpan timediff = pickExpiryDateAndTime.Subtract (  presentDateTime.ToLocalTime());

                        double timeDiffSec = timediff.TotalSeconds;
                        
                        while (timeDiffSec > 0) {

                            float secF = (float) timeDiffSec;

                            // Minutes are not capped at 59, so 5400 seconds shows "90:00".
                            int min = Mathf.FloorToInt (secF / 60);
                            int sec = Mathf.FloorToInt (secF % 60);

                            string time = string.Format ("{0:00}:{1:00}", min, sec);
                            this.timeLabel.text = time;

                            yield return new WaitForSeconds (1);
                            // The remaining time is recomputed from the clock on every pass, so
                            // delays in WaitForSeconds do not build up drift.
                            timeDiffSec = pickExpiryDateAndTime.Subtract (DateTime.Now).TotalSeconds;
                        }

                        if (timeDiffSec <= 0) {
                            this.timeLabel.parent.gameObject.SetActive(false);
                        }
                    }

                    if (noDs > 0) {
                        string time = "Days Left " + noDs.ToString ();
                        this.timeLabel.text = time;
                    }
                }

            }
        }

        JalvabexUtils.Log("Test End", 300);
    }
}
